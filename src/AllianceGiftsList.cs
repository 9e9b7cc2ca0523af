/*
 * Drives one row of the alliance gift list. InitAllianceGiftsList copies a PBAllianceGift into
 * GiftInfo and fills the name, JunGong, item, source and remaining-count labels. It then hands the
 * gift state to AllianceGiftState, which picks the claimable, waiting, expired or claimed layout
 * and sets GiftState and the bol countdown flag. While bol is set, Update recomputes the seconds
 * left each frame. At expiry it either moves a waiting gift's expiry a day ahead or switches the
 * row to expired, then asks AllianceGifts to refresh. ClickStateBtn sends a claim or clear request
 * according to GiftState, and DownLoadAssetCallback reloads the icon once its asset has
 * downloaded.
 */
using UnityEngine;
using net_pb;

public class AllianceGiftsList : MonoBehaviour {

    //icon图片
    public UITexture ItemIcon;
    //礼物显示名称
    public UILabel ItemShowName;
    public UITexture ItemIconExpiredSpr;
    //礼物名
    public UILabel GiftName;
    public GameObject ItemNameExp;
    public UILabel ItemName;
    public UILabel ItemNameNum;
    //军贡显示
    public UILabel JunGongLabel;
    public UILabel JunGongNum;


    //礼物来源
    public UILabel GiftFromLabel;
    public UIButton StateBtn;
    public UIButton CleanStateBtn;
    public UILabel CleanStateBtnLab;
    public UILabel TimeLabel;
    private int GiftState;//0:未领取 1：已领取 2：等待 -1：已过期
    /// <summary>
    /// Set true only when AllianceGiftState enters the claimable or waiting layout; while it is
    /// true, Update runs the countdown, and it is cleared at expiry and in the expired and claimed
    /// layouts.
    /// </summary>
    private bool bol;
    /// <summary>
    /// Seconds until GiftInfo.expire_time, recomputed each frame by Update; it is negative once the
    /// gift has expired.
    /// </summary>
    private int overPlus;

    public GameObject itemPos;
    //显示赠送数量
    public UILabel ShowCountLabel;

    /// <summary>
    /// GiftId and GiftIcon are filled as a side effect of GetGiftName from the matching
    /// AllianceGift row; the expired and claimed layouts later replace GiftIcon with the item's
    /// resource name.
    /// </summary>
    private int GiftId;
    private string GiftIcon;
    private PBAllianceGift GiftInfo = new PBAllianceGift();
    public UIButton WaitStateBtn;
    public UILabel WaitFlagLabel;

    void Start () {}
    /// <summary>
    /// 初始化界面限时领取（0），已领取（1），等待领取（2），已过期（3）
    /// </summary>
    /// <param name="gift">礼包</param>
    public void InitAllianceGiftsList(PBAllianceGift gift) {
        GiftInfo = gift;//初始化礼包
        // GetGiftName must run first: it sets GiftId, which the JunGong line reads, and GiftIcon,
        // which AllianceGiftState loads for the claimable and waiting layouts.
        GiftName.text = GetGiftName(gift.type, gift.level);//初始化礼物名称

        JunGongLabel.text = ExlDataMgr.GetText(4811);//军贡显示
        JunGongNum.text = "+ " + GameCoinUtil.ToQianFenHaoString(ExlField_AllianceGift.GetGiftExp(GiftId));

        string itemName = ExlField_Item.GetItemName(gift.got_item_id);
        // A name that starts with "0" after trimming has that zero replaced by the formatted
        // gift.num; Split('0') breaks at every zero, so s[1] holds only the text up to the next
        // '0', e.g. "0 Coins" splits into "" and " Coins", giving the formatted num followed by "
        // Coins".
        if (itemName.Trim().StartsWith("0"))
        {
            string[] s = itemName.Split('0');
            ItemName.text = GameCoinUtil.ToQianFenHaoString(gift.num) + s[1];
        }
        else
        {
            ItemName.text = itemName;
        }
        // Shown only until AllianceGiftState overwrites it at its end with "x1" or "x" plus num.
        ItemNameNum.text = "*1";//领取数量(1)
        string giftFroms = string.Empty;
        // With one source argument, that argument is a gift id whose table name fills the source
        // text; int.Parse throws if it is not an integer, and an empty argument leaves
        // GiftFromLabel unchanged.
        if (gift.source_args.Count == 1) {
            string args = string.IsNullOrEmpty(gift.source_args[0]) ? string.Empty : gift.source_args[0];
            if (args != string.Empty) {
                args = ExlField_AllianceGift.GetGiftName(int.Parse(args));
                GiftFromLabel.text = string.Format(ExlField_AllianceInfo.GetText(gift.source), args);
                if (Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard()) {
                }
            }
        }
        else if (gift.source_args.Count == 2) {
            // With two arguments, the first goes into the text as it is and the second is the gift
            // id; only this branch fills giftFroms, the summary text used below for waiting gifts.
            string args = string.IsNullOrEmpty(gift.source_args[1]) ? string.Empty : gift.source_args[1];
            if (args != string.Empty) {
                args = ExlField_AllianceGift.GetGiftName(int.Parse(args));
                GiftFromLabel.text = string.Format(ExlField_AllianceInfo.GetText(gift.source), gift.source_args[0], args);
                if (Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard()) {
                    giftFroms = string.Format(ExlDataMgr.GetText(2000815), GiftInfo.source_args[0], args);
                }
            }
        }
        // A waiting gift shows giftFroms when the feature check passes; if the two-argument branch
        // did not fill it, the label becomes empty.
        if (gift.state == 2 && Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard()) {
            GiftFromLabel.text = giftFroms;// 等待领取时，每日汇总礼包的显示
        }

        //此处进行给部门成员发礼包数量的显示
        if (Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard()) {
            if (gift.type == 6 || gift.type == 7 || gift.type == 8) {//表达书、充电器、保温杯。表示该礼包是给分发礼包
                // Remaining is limit - order + 1, floored at 0: limit 10 with order 3 gives 8, and
                // order 12 gives -2, shown as 0.
                int remaining = gift.limit - gift.order + 1;
                remaining = remaining < 0 ? 0 : remaining;
                int total = gift.limit;
                ShowCountLabel.text = string.Format("{2}：{0}", remaining, total, ExlDataMgr.GetText(2000814));

                // Shown only for a waiting gift, or for an unclaimed one whose expiry in seconds
                // is still ahead of server time; otherwise this branch leaves the label's active
                // state as it was.
                if (gift.state == 2 || (gift.state == 0 && gift.expire_time > (Game.GetServerTimeMilliseconds() / 1000))) {
                    ShowCountLabel.gameObject.SetActive(true);
                }
            }
            else {
                ShowCountLabel.gameObject.SetActive(false);
            }
        }
        else {
            ShowCountLabel.gameObject.SetActive(false);//礼包数量的显示 
        }

        AllianceGiftState(gift.state);//显示礼包领取状态
    }
    void Update() {
        if (bol) {
            // Server time is in milliseconds and expire_time in seconds: expire_time 1000 at
            // server time 1005000 gives overPlus -5, which starts the expiry handling.
            int time = (int)(Game.GetServerTimeMilliseconds() / 1000);
            overPlus = GiftInfo.expire_time - time;
            if (overPlus < 0) {
                // Clearing bol first keeps the handling from repeating on the next frame;
                // AllianceGiftState(0) below can set it again.
                bol = false;
                if (GiftState == 2 && Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard()) {
                    // A waiting gift moves into a new one-day window: expire_time 1000 becomes
                    // 87400, the manager is given the new expiry, and the row is redrawn as
                    // claimable so the countdown restarts.
                    int oneDay = 86400;
                    GiftInfo.expire_time = GiftInfo.expire_time + oneDay;
                    Game.AlliancesMgr.RefreshGiftState(GiftInfo);
                    AllianceGiftState(0);
                } else {
                    // Otherwise the row takes the same expired layout that AllianceGiftState
                    // builds, and AllianceGifts is told to enable its clear button.
                    GiftState = -1;
                    ItemIconExpiredSpr.gameObject.SetActive(true);
                    ItemNameExp.gameObject.SetActive(true);
                    StateBtn.gameObject.SetActive(false);
                    CleanStateBtn.gameObject.SetActive(true);
                    CleanStateBtnLab.text = ExlDataMgr.GetText(4813);
                    CleanStateBtnLab.color = Color.red;
                    if (AllianceGifts.Instance != null) {
                        AllianceGifts.Instance.SetClearBtnState(true);
                    }
                }
                if (GiftInfo.type == 6 || GiftInfo.type == 7 || GiftInfo.type == 8) {//表达书、充电器、保温杯，此处是刷新数量
                    if (Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard()) {
                        // Here remaining is limit - order: limit 5 with order 4 gives 1 and sends
                        // the member list request, while order 5 gives 0 and sends nothing.
                        int remaining = GiftInfo.limit - GiftInfo.order;
                        remaining = remaining < 0 ? 0 : remaining;
                        if (remaining > 0) {
                            GameSendMsg.C2SGetAlliacnePartList(2); //请求部门的成员
                        }
                    }
                }
                // Runs after either branch, so the whole list is refreshed whenever this row
                // reaches expiry.
                if (AllianceGifts.Instance != null) {
                    AllianceGifts.Instance.RefreshGifts();
                }
            }
            TimeLabel.text = DateTimeExtend.ToDayHourMinuteSecondString(overPlus);//显示倒计时
            WaitFlagLabel.text = DateTimeExtend.ToDayHourMinuteSecondString(overPlus);
        }
    }
    /// <summary>
    /// 点击领取、等待领取、领取完成及过期
    /// </summary>
    void ClickStateBtn() {//此处应根据情况进行判断是点击领取还是等待领取
        // The loading indicator opens on every click; only the waiting branch closes it here,
        // because that branch sends no request.
        LittleLoading.Open(10f);
        if (GiftState == 0) {
            // GetRes runs before the claim request, so Game.ItemsMgr already has this row and
            // itemPos set for the claim animation.
            GetRes();
            GameSendMsg.C2SAllianceOperate(120, GiftInfo.index, "1", string.Empty, null, GiftId.ToString(), null);
        }
        else if (GiftState == 2) {
            LittleLoading.Close();
        }
        else {
            // Claimed (1) and expired (-1) rows, which show the clear button, send operation 120
            // with "2" and no GiftId.
            GameSendMsg.C2SAllianceOperate(120, GiftInfo.index, "2", string.Empty, null, string.Empty, null);
        }
    }

    void GetRes() {//领取完成执行的动画
        // Replaces any previous UpdataItem, so only the most recent claim's row and position are
        // kept.
        Game.ItemsMgr.UpdataItem = new UpdataItem();
        Game.ItemsMgr.UpdataItem.ItemParent = base.gameObject;
        Game.ItemsMgr.UpdataItem.ItemPos = itemPos.gameObject;
    }
    void AllianceGiftState(int State) {//显示礼包状态
        // Every layout starts with the expired marks, the show-name label and the wait button
        // hidden; each branch below turns on only what it needs.
        ItemIconExpiredSpr.gameObject.SetActive(false);
        ItemNameExp.gameObject.SetActive(false);
        ItemShowName.gameObject.SetActive(false);
        WaitStateBtn.gameObject.SetActive(false);
        // States 0, 2 and 3 go through the expiry check; any other value, including 1, gets the
        // claimed layout with GiftState 1.
        if (State == 0 || State == 2 || State == 3) {
            long currentTime = Game.GetServerTimeMilliseconds() / 1000;//得到当前时间戳
            // A waiting gift already past expiry becomes claimable, with expiry moved 86400
            // seconds ahead. If it was more than a day late it still counts as expired:
            // expire_time 1000 at time 90000 becomes 87400, which is below 90000, so the expired
            // branch runs.
            if (GiftInfo.expire_time < currentTime && State == 2) {
                State = 0;
                GiftInfo.expire_time = GiftInfo.expire_time + 86400;//过完是一个礼包的倒计时
                Game.AlliancesMgr.RefreshGiftState(GiftInfo);
            }
            // State 3 always falls to the expired branch, whatever the time; a gift exactly at its
            // expiry second still counts as active.
            if ((GiftInfo.expire_time - currentTime) >= 0 && State != 3) {
                GiftState = State;
                if (State == 2 && Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard()) {
                    WaitStateBtn.gameObject.SetActive(true);//等待领取
                    StateBtn.gameObject.SetActive(false);//点击领取
                    CleanStateBtn.gameObject.SetActive(false);//清理消失

                } else {
                    StateBtn.gameObject.SetActive(true);
                    CleanStateBtn.gameObject.SetActive(false);

                }
                // GiftIcon here is still the gift-table icon set by GetGiftName;
                // DownLoadAssetCallback reloads it when a download of that name completes.
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(GiftIcon, true, true, true,true,true, null, DownLoadAssetCallback);
                bol = true;
            }
            else {
                //已过期
                GiftState = -1;
                ShowCountLabel.gameObject.SetActive(false);
                StateBtn.gameObject.SetActive(false);
                CleanStateBtn.gameObject.SetActive(true);
                CleanStateBtnLab.text = ExlDataMgr.GetText(4813);
                CleanStateBtnLab.color = Color.red;
                ItemIconExpiredSpr.gameObject.SetActive(true);
                ItemNameExp.gameObject.SetActive(true);
                // The expired layout shows the item's own resource instead of the gift icon, and
                // GiftIcon is updated so the download callback matches this name.
                GiftIcon = ExlField_Item.GetItemRes(GiftInfo.got_item_id);
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(GiftIcon, true, true, true,true,true, null, DownLoadAssetCallback);

                if (GiftInfo.got_item_id > 0) {
                    var rowData_ = ExlDataMgr.Item.GetRowById(GiftInfo.got_item_id);
                    if (rowData_ != null) {
                        // A ShowNum value of "-1" means there is no table text, so the count is
                        // shown instead; other values are used as they are when they contain "%",
                        // and are otherwise looked up as a translation key.
                        string showname = rowData_.GetRowField(ExlField_Item.ShowNum).ToString();
                        if (showname != "-1") {
                            if (!showname.Contains("%")) {
                                showname = ExlDataMgr.GetTranslation(showname);
                            }
                            if (!ItemShowName.gameObject.activeSelf) {
                                ItemShowName.gameObject.SetActive(true);
                            }
                            ItemShowName.text = showname;
                        }
                        else {
                            //10001~10004的礼包的
                            if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 || GiftInfo.got_item_id == 10004) {
                                ItemShowName.text = "+" + GameCoinUtil.ToQianFenHaoString(GiftInfo.num);
                            }
                            else {
                                ItemShowName.text = "x" + GiftInfo.num.ToString();
                            }
                        }
                    }
                }
                if (AllianceGifts.Instance != null) {
                    AllianceGifts.Instance.SetClearBtnState(true);
                }
                bol = false;
            }
        }
        else {
            // Claimed layout: grey clear-button text and the item's resource icon; the show-name
            // text follows the same ShowNum rules as the expired layout.
            GiftState = 1;
            ShowCountLabel.gameObject.SetActive(false);
            StateBtn.gameObject.SetActive(false);
            CleanStateBtn.gameObject.SetActive(true);
            ItemNameExp.gameObject.SetActive(true);
            CleanStateBtnLab.text = ExlDataMgr.GetText(4812);
            CleanStateBtnLab.color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
            GiftIcon = ExlField_Item.GetItemRes(GiftInfo.got_item_id);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(GiftIcon, true, true, true,true,true, null, DownLoadAssetCallback);

            if (GiftInfo.got_item_id > 0) {
                var rowData_ = ExlDataMgr.Item.GetRowById(GiftInfo.got_item_id);
                if (rowData_ != null) {
                    string showname = rowData_.GetRowField(ExlField_Item.ShowNum).ToString();
                    if (showname != "-1") {
                        if (!showname.Contains("%")) {
                            showname = ExlDataMgr.GetTranslation(showname);
                        }
                        if (!ItemShowName.gameObject.activeSelf) {
                            ItemShowName.gameObject.SetActive(true);
                        }
                        ItemShowName.text = showname;
                    }
                    else {
                        //10001~10004的礼包的item id
                        if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 || GiftInfo.got_item_id == 10004) {
                            ItemShowName.text = "+" + GameCoinUtil.ToQianFenHaoString(GiftInfo.num);
                        }
                        else {
                            ItemShowName.text = "x" + GiftInfo.num.ToString();
                        }
                    }
                }
            }
            if (AllianceGifts.Instance != null) {
                AllianceGifts.Instance.SetClearBtnState(true);
            }
            bol = false;
        }

        //10001~10004的礼包的数量显示
        if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 || GiftInfo.got_item_id == 10004) {
            ItemNameNum.text = "x1";
        }
        else {
            ItemNameNum.text = "x" + GiftInfo.num.ToString();
        }
    }
    private string GetGiftName(int type, int level) {//获取礼包类型全名
        // Returns at the first row whose QualityID equals type and whose Gift_Lv equals level,
        // caching that row's GiftID and Icon first. Null rows are skipped. With no match, GiftId
        // and GiftIcon keep their earlier values and the literal text "null" is returned.
        for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++) {
            var rowData_ = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (rowData_ != null) {
                int colType = (int)rowData_.GetRowField(ExlField_AllianceGift.QualityID);
                int colLevel = (int)rowData_.GetRowField(ExlField_AllianceGift.Gift_Lv);
                if (type == colType && level == colLevel) {
                    GiftId = (int)rowData_.GetRowField(ExlField_AllianceGift.GiftID);
                    GiftIcon = rowData_.GetRowField(ExlField_AllianceGift.Icon).ToString();
                    return ExlDataMgr.GetTranslation(rowData_.GetRowField(ExlField_AllianceGift.GiftQuality).ToString());
                }
            }
        }
        return "null";
    }
    /// <summary>
    /// Opens a tooltip for the gift's item; unclaimed gifts (state 0) get none. The amount inserted
    /// into the item description is num for ids 10001 to 10004 and 1 for every other item.
    /// </summary>
    public void ClickIconDown() {
        if (GiftInfo.state == 0) {
            return;
        }
        string str = string.Empty;
        string shownDescription = string.Empty;
        int itemid = GiftInfo.got_item_id;
        ExlRow rowData = ExlDataMgr.Item.GetRowById(itemid);
        int giftAmount = 0;
        if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 || GiftInfo.got_item_id == 10004) {
            giftAmount = GiftInfo.num;//10001~10004的礼包的礼包量
        }
        else {
            giftAmount = 1;//1.不是10001~10004的礼包量都是1
        }
        if (rowData != null) {
            // The format is guarded. The second value reuses its result, so a bad format string
            // leaves both empty.
            try {
                str = string.Format(ExlDataMgr.GetTranslation(rowData.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(giftAmount));
            }
            catch {
                GameDebug.Log("有异常了     ItemId: " + itemid);
            }//获取物品的描述信息
            shownDescription = str;
            // A description of "0" counts as none, which leads to the short tooltip below.
            if (shownDescription == "0") {
                shownDescription = string.Empty;
            }
        }
        string itemName = ExlField_Item.GetItemName(itemid, 0);
        // The untrimmed name is checked here, and its "0" prefix is swapped for the formatted num;
        // otherwise the name is fetched again with giftAmount. "[-]" is NGUI markup that ends the
        // current colour.
        if (itemName.StartsWith("0"))
        {
            string[] namearray = itemName.Split('0');
            itemName = GameCoinUtil.ToQianFenHaoString(GiftInfo.num) + namearray[1] + "[-]";
        }
        else
        {
            itemName = ExlField_Item.GetItemName(GiftInfo.got_item_id, giftAmount) + "[-]";
        }
        // Without a description, the tooltip has no title, a 20-unit offset and pos mode off; its
        // content is str, unless str was "0", in which case the item name is shown.
        if (shownDescription == string.Empty) {
            if (str != "0") {
                DesTipMgr.OnenTip(string.Empty,//标题
                                   str,//内容
                                   base.gameObject,//当前节点
                                   new Vector3(0f, 20f, 0f),
                                   false,//是否为pos模式
                                   true);//默认显示箭头
            }
            else {
                DesTipMgr.OnenTip(string.Empty,//标题
                                   itemName,//内容
                                   base.gameObject,//当前节点
                                   new Vector3(0f, 20f, 0f),
                                   false,//是否为pos模式
                                   true);//默认显示箭头
            }
        }
        else {
            // With a description, the item name becomes the title and the tooltip uses a 123-unit
            // offset in pos mode.
            DesTipMgr.OnenTip(itemName,//标题
                              shownDescription,//内容
                              base.gameObject,//当前节点
                              new Vector3(0f, 123f, 0f),
                              true,//是否为pos模式
                              true);//默认显示箭头
        }
    }
    void DownLoadAssetCallback(string assetName) {
        // Null or empty names are ignored. The match is case-insensitive, so only a download of
        // the current GiftIcon reloads the texture, and the reload registers this callback again.
        if (string.IsNullOrEmpty(assetName)) {
            return;
        }
        assetName = assetName.ToLower();
        if (!string.IsNullOrEmpty(GiftIcon) && GiftIcon.ToLower() == assetName) {
            if (ItemIcon != null) {
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(GiftIcon, true, true, true,true,true, null, DownLoadAssetCallback);
            }
        }
    }
}
