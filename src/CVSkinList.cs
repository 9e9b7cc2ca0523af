/*
 * Renders one ship skin entry, either in the shop (openType 1) with a buy button or in the
 * backpack (openType 2) with a use button, count and remaining-time countdown. Init reads the skin
 * row from the ShipSkin table and calls setState, which matches the skin against
 * Game.CVMgr.ShipSkinInfo. Owned skins are greyed out in the shop; in the backpack, setState shows
 * activation, in-use text and the new-skin marker. SetNormal shows the built-in base skin under id
 * 999 instead. Update ticks the countdown that setState starts, and the click handlers select the
 * entry through the owner's callback and send buy, use or red-dot messages.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CVSkinList : MonoBehaviour
{
    public UITexture CurSkinTexture;        //皮肤图片
    public UILabel CurSkinState;            //是否使用中
    public UILabel CurSkinCDTimeLab;        //皮肤剩余有效时间
    public UILabel CurSkinCountLab;         //皮肤总量

    public GameObject BuyBtn;              //购买按钮
    public UILabel BuyBtnLab;              //购买按钮价格文字
    public UISprite BuyBtnBg;              //购买按钮背景
    public UISprite BuyBtnGoldIcon;        //货币图标

    public GameObject UseBtn;              //使用按钮

    public GameObject IsNewStateObj;     //新皮肤状态

    public GameObject ClickSprObj;          //设置选中效果的对象
    /// <summary>
    /// Callback to the owner with skin id and instance index; both the item click and the buy click
    /// invoke it.
    /// </summary>
    public delegate void ClickSkinItem(int skinid,int skinIdx);
    public ClickSkinItem _onClickSkinItemEvent;

    /// <summary>
    /// Instance index of an owned skin, taken from the player's skin data and sent with use and
    /// red-dot messages; it is 999 for the base skin and keeps its previous value until the skin is
    /// found as owned.
    /// </summary>
    private int _curSkinIdx;                //皮肤在列表中的索引
    /// <summary>
    /// Sort order from the table's SkinSortIndex; 0 for the base skin.
    /// </summary>
    private int _curSkinIndex;              //皮肤排序索引（有时相等）
    private int _curSkinId;                 //当前皮肤Id
    private PBShipSkin _curSkinInfo;        //当前皮肤信息
    private int goldBuy;

    public int CurSkinIdx              //获取当前皮肤在列表中的索引
    {
        get { return _curSkinIdx; }
    }

    public int CurSkinSortIndex              //获取当前皮肤Sort索引
    {
        get { return _curSkinIndex; }
    }

    public int CurSkinId                    //获取当前皮肤Id
    {
        get { return _curSkinId; }
    }

    public PBShipSkin CurSkinInfo           //当前皮肤信息
    {
        get { return _curSkinInfo; }
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so a purchase updates visible entries.
        Singleton<Game>.Instance.OnShipSkinBuyEvt += refreshBuySkin;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnShipSkinBuyEvt -= refreshBuySkin;
    }

    private int curOpenType = -1;//当前类型

    /// <summary>
    /// 根据类型显示spr
    /// </summary>
    /// <param name="openType"></param>
    /// <param name="skinId"></param>
    /// <param name="onClickCallback"></param>
    public void Init(int openType, int skinId, ClickSkinItem onClickCallback)
    {
        curOpenType = openType;
        _onClickSkinItemEvent = onClickCallback;

        setChoose(false);

        // Types other than 1 and 2 leave the buttons and count label as they were.
        if (openType == 1)//商店
        {
            BuyBtn.SetActive(true);
            UseBtn.SetActive(false);
            CurSkinCountLab.gameObject.SetActive(false);
        }
        else if (openType == 2)//背包
        {
            CurSkinCountLab.gameObject.SetActive(true);
            BuyBtn.SetActive(false);
            UseBtn.SetActive(true);
        }

        _curSkinId = skinId;
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            CurSkinState.text = string.Empty;
            _curSkinIndex = (int)line.GetRowField(ExlField_ShipSkin.SkinSortIndex);
            // Price is formatted with thousands separators on the buy button.
            BuyBtnLab.text = GameCoinUtil.ToQianFenHaoString((int)line.GetRowField(ExlField_ShipSkin.SkinPrice));
            CurSkinTexture.mainTexture = GameAssetCache.LoadTexture((string)line.GetRowField(ExlField_ShipSkin.SkinIconPath), true, true, true, true, true);
        }
        // setState runs even without a table row, using a time limit of 0.
        setState(line);
    }
    private const string normalSkinPath = "Textures/CVBaseSkin/HZ_GM_zhucheng";
    /// <summary>
    /// 设置普通皮肤
    /// </summary>
    /// <param name="onClickCallback"></param>
    public void SetNormal(ClickSkinItem onClickCallback)
    {
        // 999 serves as both id and index of the base skin; OnClickSkinItem skips red-dot handling
        // for it.
        _curSkinIndex = 0;
        _curSkinId = 999;
        _curSkinIdx = 999;
        CurSkinTexture.mainTexture = GameAssetCache.LoadTexture(normalSkinPath, true, true, true, true, true);
        CurSkinCDTimeLab.gameObject.SetActive(false);
        CurSkinCountLab.gameObject.SetActive(false);
        BuyBtn.gameObject.SetActive(false);
        ClickSprObj.SetActive(false);
        IsNewStateObj.SetActive(false);

        // The state text is set only when the current skin info exists: the in-use text when the
        // equipped skin is the base one, another text otherwise.
        if (Game.CVMgr.CurShipSkinInfo == null) return;
        if (Game.CVMgr.CurShipSkinInfo.currSkinInfo == null) return;
        if (Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId == 999)
        {
            CurSkinState.text = "[9BFF7C]" + ExlDataMgr.GetText(2653);
        }
        else
        {
            CurSkinState.text = ExlDataMgr.GetText(2000507);
        }
    }

    /// <summary>
    /// Countdown state: cdTime is remaining seconds, nextCuredTime is the realtime of the last
    /// tick, and Update ticks at most once per delayCuredTime seconds.
    /// </summary>
    private bool isCdTime;
    private float cdTime;
    private float nextCuredTime;
    private float delayCuredTime = 1f;

    void setState(ExlRow line)//设置皮肤状态
    {
        string stateName = string.Empty;

        int limiTime = 0;
        if (line != null)
        {
            limiTime = (int)line.GetRowField(ExlField_ShipSkin.SkinLimiTime);
        }

        // Puts the button and markers in the unowned look first, so a reused entry starts from
        // that look before ownership is checked.
        CurSkinCDTimeLab.gameObject.SetActive(false);
        BuyBtn.GetComponent<UIButton>().isEnabled = true;
        BuyBtnBg.color = Color.white;
        BuyBtnGoldIcon.color = Color.white;
        IsNewStateObj.SetActive(false);

        // Without player skin data the entry stays in the unowned look and the state text is left
        // unchanged.
        if (Game.CVMgr.ShipSkinInfo == null) return;

        List<PBShipSkin> skins = Game.CVMgr.ShipSkinInfo.shipSkins;
        if (skins != null)
        {
            for (int i = 0; i < skins.Count; i++)
            {
                // In shop and backpack mode the loop stops at the first matching skin.
                if (skins[i].skinId == _curSkinId)//皮肤已拥有
                {
                    BuyBtn.GetComponent<UIButton>().isEnabled = false;
                    BuyBtnBg.color = Color.black;
                    BuyBtnGoldIcon.color = Color.black;

                    _curSkinInfo = skins[i];
                    _curSkinIdx = _curSkinInfo.skinIdx;

                    if (curOpenType == 1)//商店
                    {
                        IsNewStateObj.SetActive(false);
                        stateName = string.Empty;
                        break;
                    }
                    else if (curOpenType == 2)//背包，根据激活 InuseType判断
                    {
                        // active 0 means owned but not active, so the use button and count are
                        // shown and any running countdown stops.
                        if (skins[i].active == 0)//未激活
                        {
                            stateName = string.Empty;
                            isCdTime = false;
                            UseBtn.SetActive(true);
                            CurSkinCountLab.text = "x" + _curSkinInfo.count;
                        }
                        else if (skins[i].active == 1)//激活中
                        {
                            if (skins[i].inUse == 0)
                            {
                                stateName = string.Empty;
                            }
                            else if (skins[i].inUse == 1)
                            {
                                stateName = "[9BFF7C]" + ExlDataMgr.GetText(2653);
                            }

                            CurSkinCDTimeLab.gameObject.SetActive(true);
                            // Remaining seconds = activation time + table time limit - server time
                            // in seconds, e.g. 1000 + 86400 - 50000 = 37400.
                            cdTime = skins[i].activeTime + limiTime - Game.GetServerTimeMilliseconds() / 1000f;
                            CurSkinCDTimeLab.text = DateTimeExtend.ToDayHourMinuteSecondString((int)cdTime);//剩余有效期
                            isCdTime = true;
                            nextCuredTime = Time.realtimeSinceStartup;
                            UseBtn.SetActive(false);
                        }

                        // Shows the new marker while the count exceeds befCount.
                        if (skins[i].count > skins[i].befCount)//新皮肤
                        {
                            IsNewStateObj.SetActive(true);
                        }
                        else
                        {
                            IsNewStateObj.SetActive(false);
                        }

                        // A count of zero empties the label; this overwrites the count text set in
                        // the inactive branch.
                        if (_curSkinInfo.count > 0)//剩余数量
                        {
                            CurSkinCountLab.text = "x" + _curSkinInfo.count;
                        }
                        else
                        {
                            CurSkinCountLab.text = string.Empty;
                        }
                        break;
                    }
                }
            }
        }

        CurSkinState.text = stateName;
    }

    void Update()
    {
        if (!isCdTime) return;

        // Ticks only after a full delayCuredTime has passed since the last tick, then subtracts
        // the real elapsed time, e.g. 3600 s with 1.2 s elapsed becomes 3598.8 and shows as 3598
        // after truncation. Realtime is used, so the countdown is unaffected by Time.timeScale.
        if (Time.realtimeSinceStartup - nextCuredTime < delayCuredTime)//倒计时
        {
            return;
        }

        cdTime = cdTime - (Time.realtimeSinceStartup - nextCuredTime);

        // At zero the countdown stops and holds at 0; the entry itself is not refreshed here.
        if (cdTime <= 0)
        {
            isCdTime = false;
            cdTime = 0;
            //时间到，等服务通知
        }

        CurSkinCDTimeLab.text = DateTimeExtend.ToDayHourMinuteSecondString((int)cdTime);
        nextCuredTime = Time.realtimeSinceStartup;
    }

    void refreshBuySkin(int skinId)
    {
        // Reacts to a purchase event for this skin. The buy button is disabled, the instance index
        // is looked up in the player's skins (the last match wins), and the skin window is told to
        // select it.
        if (skinId == _curSkinId)
        {
            BuyBtn.GetComponent<UIButton>().isEnabled = false;
            BuyBtnBg.color = Color.black;
            BuyBtnGoldIcon.color = Color.black;

            List<PBShipSkin> skins = Game.CVMgr.ShipSkinInfo.shipSkins;
            if (skins != null)
            {
                for (int i = 0; i < skins.Count; i++)
                {
                    if (skins[i].skinId == _curSkinId)//皮肤已拥有
                    {
                        _curSkinIdx = skins[i].skinIdx;
                    }
                }
            }

            if (CVSkinUI.Instance != null)
            {
                CVSkinUI.Instance.setChooseSkinId(_curSkinId, _curSkinIdx);
            }
        }
    }

    public void setChoose(bool isActive)
    {
        if (isActive)
        {
            ClickSprObj.gameObject.SetActive(true);
        }
        else
        {
            ClickSprObj.gameObject.SetActive(false);
        }
    }

    public void OnClickSkinItem()
    {
        // In the backpack, clicking a real skin hides its new marker, updates the manager and
        // sends a red-dot message, then refreshes the base UI's new-skin marker; ids 0 and 999 are
        // skipped.
        if (curOpenType == 2 && CurSkinId != 0 && CurSkinId != 999)
        {
            IsNewStateObj.SetActive(false);
            Game.CVMgr.ShipSkinReddot(CurSkinId);
            GameSendMsg.C2SSkinReddot(CurSkinId, CurSkinIdx);
            //刷新按钮状态
            if (CVBaseUI.Instane != null)
            {
                CVBaseUI.Instane.SetNewSkinSprObj(Game.CVMgr.haveNewSkin());
            }
        }

        // The entry then shows itself selected and notifies the owner.
        ClickSprObj.SetActive(true);
        if (_onClickSkinItemEvent != null)
        {
            _onClickSkinItemEvent.Invoke(_curSkinId,_curSkinIdx);
        }
    }

    public void OnClickBuyBtn()
    {
        ClickSprObj.SetActive(true);
        if (_onClickSkinItemEvent != null)
        {
            _onClickSkinItemEvent.Invoke(_curSkinId, _curSkinIdx);
        }

        // Buying asks for confirmation first; OnClickBuyBtn2 runs on confirm, shows a loading
        // indicator and sends the buy request.
        MessageCase mc = new MessageCase();
        mc.Show(ExlDataMgr.GetText(2000518), WorldUIMain.Instance.CenterCityUI, OnClickBuyBtn2);//提示
    }

    void OnClickBuyBtn2(object obj)
    {
        LittleLoading.Open();
        GameSendMsg.C2SBuyShipSkin(_curSkinId);
    }

    public void OnClickUseBtn()
    {
        // Use is refused with a message when the manager reports that the skin cannot be
        // activated; otherwise a loading indicator opens and the use request is sent with id and
        // index.
        if (!Game.CVMgr.canSkinActiveByType(_curSkinId))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127085, false);
            return;
        }
        LittleLoading.Open();
        GameSendMsg.C2SUseShipSkin(_curSkinId, _curSkinIdx);
    }

    public void OnClickUseBtn2(object obj)
    {
        // Same checks and request as OnClickUseBtn, with the object parameter that a dialog
        // callback takes.
        if (!Game.CVMgr.canSkinActiveByType(_curSkinId))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127085, false);
            return;
        }
        LittleLoading.Open();
        GameSendMsg.C2SUseShipSkin(_curSkinId, _curSkinIdx);
    }
}
