/*
 * Drives a panel that refreshes the buffs of the currently selected submarine
 * (Game.SubmarineMgr.CurSelectSubItem). On enable, Init fills up to three SkillItem rows from that
 * submarine's buffDatas. Each row click toggles that row and re-sums the cost from a price table
 * parsed from the submarine's config row. A refresh sends the selected buff ids once the player
 * holds enough of the cost item; otherwise it offers a gold top-up panel. The result arrives
 * through SubmarineFreshEvent and fills the matching rows' after-values, which
 * SubmarineReplaceEvent later commits, with _canReplace and _canReplaceBuff carrying that pending
 * result between the two events.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 潜艇增益刷新按钮
/// </summary>
public class SubmarinePropertyFreshen : ComponentBase
{
    /// <summary>
    /// Awake wraps each transform in a SkillItem and stores it at the same index in _skillItems.
    /// </summary>
    public Transform[] Skills = new Transform[3];
    private SkillItem[] _skillItems = new SkillItem[3];
    public GameObject TipsPanel;
    public UIEventListener TipsSelect;
    public GameObject TipsSpSelect;

    public UITexture CostItemIcon;
    public UITexture TipsItemIcon;
    public UISprite TipsItemBg;
    public UILabel TipsLblItemNum;

    public GameObject NeedGoldPanel;
    public UITexture NeedGoldItemIcon;
    public UISprite NeedGoldItemBg;
    public UILabel NeedGoldItemNum;
    public UILabel NeedGoldLblCost;
    public UILabel LblCost;

    /// <summary>
    /// Sum of the prices of the selected buffs. GetCost recomputes it on each row click and Init
    /// resets it to zero; a refresh is refused while it is zero or less.
    /// </summary>
    int _curCost = 0;
    /// <summary>
    /// Id of the item spent on refreshes, read from argument 1 of game config entry 223 in
    /// SetCostItemIcon.
    /// </summary>
    int _costItemId;
    /// <summary>
    /// Gold charged per missing cost item, taken from the item's Cost field. For example, _itemCost
    /// 50 with _curCost 4 and 1 owned gives needGold 150.
    /// </summary>
    int _itemCost;
    /// <summary>
    /// While true, a refresh click opens TipsPanel to confirm first. OnClickTipsSelect flips it and
    /// shows TipsSpSelect while confirmations are off.
    /// </summary>
    bool _showTips = true;

    /// <summary>
    /// Parallel lists parsed from the submarine row's BuffGroup and Buff_price fields, so the price
    /// of _buffId[i] is _buffPrice[i]. GetCost fills them lazily and Init clears them.
    /// </summary>
    List<int> _buffId = new List<int>();
    List<int> _buffPrice = new List<int>();
    /// <summary>
    /// Resource name of the cost item's icon; DownLoadAssetCallback compares asset names against
    /// it, ignoring case.
    /// </summary>
    string _iconStr = string.Empty;

    /// <summary>
    /// True once a smelt result has arrived. It is cleared by a replace or when the panel is
    /// re-enabled, and it gates both OnClickReplace and the close confirmation.
    /// </summary>
    bool _canReplace = false;
    /// <summary>
    /// Buff ids present in the latest smelt result; ReplaceBuffData commits only the rows whose
    /// BuffId is in this list.
    /// </summary>
    List<int> _canReplaceBuff = new List<int>();

    /// <summary>
    /// Subscribes to the Game events here and removes them in OnDestroy, so the handlers stay bound
    /// while the panel is disabled. SetCostItemIcon must run before any refresh because it sets
    /// _costItemId and _itemCost.
    /// </summary>
    void Awake()
    {
        //初始化三个Skill项
        for (int i = 0; i < Skills.Length; i++)
        {
            // The SkillItem constructor attaches its own toggle to SelectEvent before the handler
            // below is added. Multicast delegates run in subscription order, so IsSelect already
            // reflects the click when OnClickSelect sums the cost.
            SkillItem item = new SkillItem(Skills[i]);
            item.SelectEvent.onClick += OnClickSelect;
            _skillItems[i] = item;
        }
        TipsSelect.onClick += OnClickTipsSelect;

        // UpdateBuffData receives an S2CSubmarineBuffSmelt message; ReplaceBuffData takes no data
        // and commits what that message stored.
        Singleton<Game>.Instance.SubmarineFreshEvent += UpdateBuffData;
        Singleton<Game>.Instance.SubmarineReplaceEvent += ReplaceBuffData;

        SetCostItemIcon();
    }

    void OnDestroy()
    {
        TipsSelect.onClick -= OnClickTipsSelect;
        Singleton<Game>.Instance.SubmarineFreshEvent -= UpdateBuffData;
        Singleton<Game>.Instance.SubmarineReplaceEvent -= ReplaceBuffData;
    }

    /// <summary>
    /// Each row whose BuffId appeared in the last result copies its stored after-values into
    /// Before. Other rows keep their values, and dropping _canReplace makes a second replace
    /// request be refused.
    /// </summary>
    void ReplaceBuffData()
    {
        _canReplace = false;
        for (int i = 0; i < _skillItems.Length; i++)
        {
            if (_canReplaceBuff.Contains(_skillItems[i].BuffId))
            {
                _skillItems[i].ReplaceBuff();
            }
        }
    }

    /// <summary>
    /// Matches each returned entry to rows by dataId, not by position. It passes value, probability
    /// and times in the same order Init uses for Before, so UpdateAfterFresh compares like with
    /// like.
    /// </summary>
    void UpdateBuffData(S2CSubmarineBuffSmelt info)
    {
        _canReplace = true;
        // Clearing first means only the latest result can be replaced.
        _canReplaceBuff.Clear();

        //更新数据
        for (int i = 0; i < info.smeltDatas.Count; i++)
        {
            PBRanDataBuff item = info.smeltDatas[i];
            _canReplaceBuff.Add(item.dataId);
            for (int j = 0; j < _skillItems.Length; j++)
            {
                if (_skillItems[j].BuffId == item.dataId)
                {
                    _skillItems[j].UpdateAfterFresh(new List<int>() { item.value, item.probability, item.times });
                }
                else
                {
                    continue;
                }
            }
        }
    }

    void OnClickTipsSelect(GameObject go)
    {
        _showTips = !_showTips;
        TipsSpSelect.SetActive(!_showTips);
    }

    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Runs on every enable, so reopening the panel resets the cost, drops any unreplaced result
    /// and the price cache, and redraws the rows from the current submarine. Rows past
    /// buffDatas.Count are hidden; for example, two buffs show rows 0 and 1 and hide row 2.
    /// </summary>
    void Init()
    {
        LblCost.text = "0";
        _curCost = 0;
        _canReplace = false;
        _canReplaceBuff.Clear();
        _buffId.Clear();
        _buffPrice.Clear();

        List<int> buffIdsTemp = new List<int>();
        var curSubItem = Game.SubmarineMgr.CurSelectSubItem;
        var buffDatas = curSubItem.SubInfo.buffDatas;
        for (int i = 0; i < buffDatas.Count; i++)
        {
            buffIdsTemp.Add(buffDatas[i].dataId);
        }

        for (int i = 0; i < _skillItems.Length; i++)
        {
            if (i < buffDatas.Count)
            {
                _skillItems[i].Go.SetActive(true);
                // Show also clears the row's selection, which keeps it consistent with the cost
                // label reset to 0 above.
                _skillItems[i].Show(buffDatas[i].dataId, new List<int> { buffDatas[i].value, buffDatas[i].probability, buffDatas[i].times });
            }
            else
            {
                _skillItems[i].Go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs after the row's own toggle (see Awake), so the cost is summed over the selection as it
    /// stands after the click.
    /// </summary>
    void OnClickSelect(GameObject go)
    {
        var temp = GetSelectBuffID();
        GetCost(temp);
    }

    /// <summary>
    /// Collects the BuffId of each selected row in row order; with nothing selected the list is
    /// empty and GetCost yields zero.
    /// </summary>
    List<int> GetSelectBuffID()
    {
        List<int> buffInfo = new List<int>();

        for (int i = 0; i < _skillItems.Length; i++)
        {
            if (_skillItems[i].IsSelect)
            {
                buffInfo.Add(_skillItems[i].BuffId);
            }
        }

        return buffInfo;
    }

    /// <summary>
    /// Finds each selected id's position in _buffId and adds the price at the same index. For
    /// example, BuffGroup "11|12|13" and Buff_price "5|8|10" with ids 12 and 13 selected gives 8 +
    /// 10 = 18.
    /// </summary>
    void GetCost(List<int> buffIds)
    {
        // The id and price tables are read once per opening of the panel and then cached. They are
        // not reloaded if CurSelectSubItem changes while it is open.
        if (_buffId.Count <= 0 || _buffPrice.Count <= 0)
        {
            // If no row is found, both lists stay empty and the load is tried again on the next
            // click.
            ExlRow subRow = ExlDataMgr.Sub.GetRowById(Game.SubmarineMgr.CurSelectSubItem.SubInfo.dataId);
            if (subRow != null)
            {
                string buffStrs = subRow.GetRowField(ExlField_Sub.BuffGroup).ToString();
                // Both fields are '|'-separated lists that must line up one to one; int.Parse
                // throws on any non-numeric entry.
                string[] buffs = buffStrs.Split('|');
                for (int i = 0; i < buffs.Length; i++)
                {
                    _buffId.Add(int.Parse(buffs[i]));
                }

                string buffPriceStrs = subRow.GetRowField(ExlField_Sub.Buff_price).ToString();
                string[] priceStrs = buffPriceStrs.Split('|');
                for (int i = 0; i < priceStrs.Length; i++)
                {
                    _buffPrice.Add(int.Parse(priceStrs[i]));
                }
            }
        }

        _curCost = 0;
        for (int i = 0; i < buffIds.Count; i++)
        {
            int id = buffIds[i];
            int index = _buffId.FindIndex(x => x == id);
            _curCost += _buffPrice[index];
        }

        LblCost.text = _curCost.ToString();
    }

    /// <summary>
    /// With nothing selected, this pushes message -127157 and stops. Otherwise it either opens the
    /// confirmation panel showing the cost or, when confirmations are off, goes straight to
    /// OnClickRefresh.
    /// </summary>
    public void OnClickShowRefresh()
    {
        if (_curCost <= 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127157, false);
            return;
        }
        if (_showTips)
        {
            TipsPanel.SetActive(true);
            TipsLblItemNum.text = _curCost.ToString();
        }
        else
        {
            OnClickRefresh();
        }
    }

    /// <summary>
    /// Sends the request only when the owned stack of the cost item covers _curCost, opening
    /// LittleLoading first; the result comes back through UpdateBuffData. Otherwise it prices the
    /// shortfall in gold.
    /// </summary>
    public void OnClickRefresh()
    {
        PBItem costItemInfo = Game.ItemsMgr.ItemAllList.Find(x => x.item_id == _costItemId);
        if (costItemInfo != null && _curCost <= costItemInfo.num)
        {
            var temp = GetSelectBuffID();
            //申请BUFF刷新 
            LittleLoading.Open(3);
            GameSendMsg.C2SSubmarineBuffSmelt(Game.SubmarineMgr.CurSelectSubItem.SubInfo.produceId, temp);

            TipsPanel.SetActive(false);
        }
        else
        {
            // Worked example: with _curCost 5, 2 items owned and _itemCost 20, needGold = 20 * (5
            // - 2) = 60 and the panel shows 3 items. Owning none gives 20 * 5 = 100.
            int needGold = 0;
            if (costItemInfo == null)
            {
                needGold = _itemCost * _curCost;
            }
            else
            {
                needGold = _itemCost * (_curCost - costItemInfo.num);
            }
            // The comparison is strict, so gold exactly equal to needGold takes the message
            // branch.
            if (Singleton<Game>.Instance.ClientRoleInfo.gold > needGold)
            {
                NeedGoldPanel.SetActive(true);
                NeedGoldItemNum.text = (costItemInfo == null ? _curCost : _curCost - costItemInfo.num).ToString();
                NeedGoldLblCost.text = needGold.ToString();
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127157, false);
            }
        }
    }

    /// <summary>
    /// The rows are not changed here; they update only when SubmarineReplaceEvent later invokes
    /// ReplaceBuffData.
    /// </summary>
    public void OnClickReplace()
    {
        if (!_canReplace)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127157, false);
            return;
        }

        //申请替换
        LittleLoading.Open(3);
        GameSendMsg.C2SubmarineSmeltReplace();
    }

    public void CloseTipsPanel()
    {
        TipsPanel.SetActive(false);
    }

    /// <summary>
    /// While an unreplaced result is pending, this shows confirmation text 1466 before closing, and
    /// the callback ignores its argument. With nothing pending it closes at once.
    /// </summary>
    public void CloseWindows()
    {
        if (_canReplace)
        {
            MessageCase msgCase = new MessageCase();
            msgCase.Show(ExlDataMgr.GetText(1466),
            WorldUIMain.Instance.CenterCityUI,
            (_) =>
            {
                WorldUIMain.Instance.CloseWindowsBase();
            }, null);
        }
        else
        {
            WorldUIMain.Instance.CloseWindowsBase();
        }
    }

    /// <summary>
    /// Loads the cost item's icon into all three icon widgets. It then picks the background sprite
    /// for the tip and gold panels from the item's quality, 1 to 6; any other quality leaves both
    /// backgrounds as they were.
    /// </summary>
    void SetCostItemIcon()
    {
        _costItemId = int.Parse(ExlField_GameConfig.GetArg1(223));

        _iconStr = ExlField_Item.GetItemRes(_costItemId);

        ExlRow itemRow = ExlDataMgr.Item.GetRowById(_costItemId);
        // Gold price per item, used by OnClickRefresh to price a shortfall.
        _itemCost = (int)itemRow.GetRowField(ExlField_Item.Cost);

        TipsItemIcon.mainTexture = GameAssetCache.LoadTexture(_iconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        CostItemIcon.mainTexture = GameAssetCache.LoadTexture(_iconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        NeedGoldItemIcon.mainTexture = GameAssetCache.LoadTexture(_iconStr, true, true, true, true, true, null, DownLoadAssetCallback);

        ExlRow items = ExlDataMgr.Item.GetRowById(_costItemId);
        if (items != null)
        {
            int quality = (int)items.GetRowField(ExlField_Item.ItemQuality);
            if (quality != -1)
            {
                switch (quality)
                {
                    case -1:
                        TipsItemBg.gameObject.SetActive(false);
                        NeedGoldItemBg.gameObject.SetActive(false);
                        break;
                    case 1:
                        TipsItemBg.gameObject.SetActive(true);
                        TipsItemBg.spriteName = "FJ-tongyong_bai";
                        NeedGoldItemBg.gameObject.SetActive(true);
                        NeedGoldItemBg.spriteName = "FJ-tongyong_bai";
                        break;
                    case 2:
                        TipsItemBg.gameObject.SetActive(true);
                        TipsItemBg.spriteName = "FJ-tongyong_lv";
                        NeedGoldItemBg.gameObject.SetActive(true);
                        NeedGoldItemBg.spriteName = "FJ-tongyong_lv";
                        break;
                    case 3:
                        TipsItemBg.gameObject.SetActive(true);
                        TipsItemBg.spriteName = "FJ-tongyong_lan";
                        NeedGoldItemBg.gameObject.SetActive(true);
                        NeedGoldItemBg.spriteName = "FJ-tongyong_lan";
                        break;
                    case 4:
                        TipsItemBg.gameObject.SetActive(true);
                        TipsItemBg.spriteName = "FJ-tongyong_zi";
                        NeedGoldItemBg.gameObject.SetActive(true);
                        NeedGoldItemBg.spriteName = "FJ-tongyong_zi";
                        break;
                    case 5:
                        TipsItemBg.gameObject.SetActive(true);
                        TipsItemBg.spriteName = "FJ-tongyong_jin";
                        NeedGoldItemBg.gameObject.SetActive(true);
                        NeedGoldItemBg.spriteName = "FJ-tongyong_jin";
                        break;
                    case 6:
                        TipsItemBg.gameObject.SetActive(true);
                        TipsItemBg.spriteName = "FJ-tongyong_hong";
                        NeedGoldItemBg.gameObject.SetActive(true);
                        NeedGoldItemBg.spriteName = "FJ-tongyong_hong";
                        break;
                }
            }
        }
    }

    /// <summary>
    /// When the name matches _iconStr ignoring case, the texture is loaded again into TipsItemIcon,
    /// with this method passed as the callback. Empty names and other assets are ignored.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName)) { }
        else
        {
            assetName = assetName.ToLower();
            if (_iconStr.ToLower() == assetName)
            {
                TipsItemIcon.mainTexture = GameAssetCache.LoadTexture(_iconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// One buff row: Before shows the current three values, After shows a refresh result, and
    /// Up/Down/NoChange mark each change. Widgets are looked up by child name, and a missing child
    /// makes Find return null, so the constructor throws.
    /// </summary>
    public class SkillItem
    {
        public GameObject Go;
        public UILabel[] Before = new UILabel[3];
        public UILabel[] After = new UILabel[3];
        public GameObject[] Up = new GameObject[3];
        public GameObject[] Down = new GameObject[3];
        public GameObject[] NoChange = new GameObject[3];
        public AirBufferItem Buffer;
        public UIEventListener SelectEvent;
        public UISprite SpSelect;
        public GameObject LblTip1;

        List<Transform> childs = new List<Transform>();
        public int BuffId;
        public bool IsSelect;

        public SkillItem(Transform tran)
        {
            Go = tran.gameObject;
            childs.AddRange(tran.GetChildArray());

            Buffer = GetUIWidget<AirBufferItem>("AirBufferItem");
            SelectEvent = GetUIWidget<UIEventListener>("SelectEvent");
            SpSelect = GetUIWidget<UISprite>("SpSelect");
            LblTip1 = childs.Find(x => x.name.Equals("LblTip1")).gameObject;
            // Suffixes 1 to 3 map to indexes 0 to 2; for example, "After2" goes to After[1].
            for (int i = 1; i <= 3; i++)
            {
                Before[i - 1] = GetUIWidget<UILabel>("Before" + i);
                After[i - 1] = GetUIWidget<UILabel>("After" + i);
                Up[i - 1] = childs.Find(x => x.name.Equals("Up" + i)).gameObject;
                Down[i - 1] = childs.Find(x => x.name.Equals("Down" + i)).gameObject;
                NoChange[i - 1] = childs.Find(x => x.name.Equals("NoChange" + i)).gameObject;
            }

            SelectEvent.onClick += OnClickSelect;
        }

        /// <summary>
        /// Flips the highlight and IsSelect together so they stay in step; Show resets both to off.
        /// </summary>
        void OnClickSelect(GameObject go)
        {
            SpSelect.enabled = !SpSelect.enabled;
            IsSelect = !IsSelect;
        }

        T GetUIWidget<T>(string name)
        {
            return childs.Find(x => x.name.Equals(name)).GetComponent<T>();
        }

        List<int> _now = new List<int>();
        /// <summary>
        /// now holds value, probability and times and needs at least three entries. The name mode
        /// is 1 when GetBufferObjById returns 1 and 2 otherwise. The call clears After and all
        /// markers.
        /// </summary>
        public void Show(int buffId, List<int> now)
        {
            BuffId = buffId;
            Buffer.InitAirBufferItem(buffId, true);
            if (ExlField_BuffData.GetBufferObjById(buffId) == 1)
            {
                Buffer.showName(1);
            }
            else
            {
                Buffer.showName(2);
            }

            _now.Clear();
            // The caller's list becomes _now by reference, and ReplaceBuff later clears and
            // refills that same list.
            _now = now;
            for (int i = 0; i < 3; i++)
            {
                Before[i].text = _now[i].ToString();
                After[i].text = string.Empty;
                Up[i].SetActive(false);
                Down[i].SetActive(false);
                NoChange[i].SetActive(false);
            }
            LblTip1.SetActive(true);

            IsSelect = false;
            SpSelect.enabled = false;
        }

        List<int> _temp = new List<int>();
        /// <summary>
        /// Copies after into _temp for ReplaceBuff and sets each marker against _now. For example,
        /// _now 10,20,30 with after 12,20,25 shows Up, NoChange, Down.
        /// </summary>
        public void UpdateAfterFresh(List<int> after)
        {
            if (LblTip1.activeInHierarchy)
            {
                LblTip1.SetActive(false);
            }
            _temp.Clear();

            for (int i = 0; i < 3; i++)
            {
                _temp.Add(after[i]);
                After[i].text = after[i].ToString();

                if (after[i] > _now[i])
                {
                    Up[i].SetActive(true);
                    Down[i].SetActive(false);
                    NoChange[i].SetActive(false);
                }
                else if (after[i] < _now[i])
                {
                    Up[i].SetActive(false);
                    Down[i].SetActive(true);
                    NoChange[i].SetActive(false);
                }
                else if (after[i] == _now[i])
                {
                    Up[i].SetActive(false);
                    Down[i].SetActive(false);
                    NoChange[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// Rows not active in the hierarchy are skipped. The method reads _temp from the latest
        /// UpdateAfterFresh, so that call must come first; otherwise _temp has fewer than three
        /// entries and indexing throws.
        /// </summary>
        public void ReplaceBuff()
        {
            if (!Go.activeInHierarchy)
            {
                return;
            }
            _now.Clear();
            for (int i = 0; i < 3; i++)
            {
                _now.Add(_temp[i]);

                Before[i].text = _temp[i].ToString();
                After[i].text = string.Empty;
                Up[i].SetActive(false);
                Down[i].SetActive(false);
                NoChange[i].SetActive(false);
            }
            LblTip1.SetActive(true);
        }
    }
}

/// <summary>
/// Wraps three submarine slots at Awake; CloseWindows closes the window through WorldUIMain.
/// </summary>
public class SubmarineSet : ComponentBase
{
    public UILabel GateNum;
    public UILabel GateState;
    public UILabel GateName;

    public Transform[] SubTran = new Transform[3];
    SubItem[] _subItem = new SubItem[3];

    void Awake()
    {
        // The loop count is a fixed three, so SubTran needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            _subItem[i] = new SubItem(SubTran[i]);
        }
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    public class SubItem
    {
        public GameObject Go;
        public UITexture Icon;
        public GameObject EmptyBg;
        public UILabel Level;
        public GameObject StarRoot;
        List<Transform> childs = new List<Transform>();

        public SubItem(Transform tran)
        {
            Go = tran.gameObject;            
            childs.AddRange(tran.GetChildArray());

            Icon = GetUIWidget<UITexture>("Icon");
            EmptyBg = childs.Find(x => x.name.Equals("EmptyBg")).gameObject;
            Level = GetUIWidget<UILabel>("Level");
            StarRoot = childs.Find(x => x.name.Equals("StarRoot")).gameObject;
        }

        T GetUIWidget<T>(string name)
        {
            return childs.Find(x => x.name.Equals(name)).GetComponent<T>();
        }
    }
}


/// <summary>
/// 选择潜艇
/// </summary>
public class SubmarineSetSelect : ComponentBase
{
    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /// <summary>
    /// Wraps one selectable slot by looking up its widgets by child name, in the same way as
    /// SkillItem.
    /// </summary>
    public class SubItem
    {
        public GameObject Go;
        public UITexture Icon;
        public UIButton BtnWenHao;
        public UILabel Num;
        public GameObject SpSelect;
        List<Transform> childs = new List<Transform>();

        public SubItem(Transform tran)
        {
            Go = tran.gameObject;
            childs.AddRange(tran.GetChildArray());

            Icon = GetUIWidget<UITexture>("Icon");
            BtnWenHao = GetUIWidget<UIButton>("BtnWenHao");
            Num = GetUIWidget<UILabel>("Num");
            SpSelect = childs.Find(x => x.name.Equals("SpSelect")).gameObject;
        }

        T GetUIWidget<T>(string name)
        {
            return childs.Find(x => x.name.Equals(name)).GetComponent<T>();
        }
    }
}
