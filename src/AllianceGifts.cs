/*
 * Runs the alliance gift panel: a level header with an experience bar, a recycled list of the
 * alliance's gifts, a clear button and an optional weekly-card reward carousel with dot
 * indicators. Init sends a part-list request and hides every list. RefreshAllGifts, raised through
 * S2CGetGiftsLaterEvent, rebuilds the header, the clear-button state and the sorted list, and
 * builds the carousel when weekly cards are allowed. Gift operation replies come into
 * S2CGiftOptSuccess, which edits Game.AlliancesMgr.AllianceInfo.gifts in place and redraws.
 * Handlers are attached in OnEnable and detached in OnDisable, so the panel only reacts while
 * active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class AllianceGifts : ComponentBase
{
    public UILabel GiftLevelLab;
    public UILabel GiftExp;
    public UISlider GiftSlider;
    public GameObject ClearGiftBtn;
    public UILabel ClearGiftLab;
    public UILabel GiftDec;
    public GameObject GiftParents;
    public GameObject DesTipsParents;
    /// <summary>
    /// Assigned in Awake.
    /// </summary>
    public static AllianceGifts Instance;

    private GameObject giftListPrefab;

    private UIWrapContent wrapContent;
    private UIWrapContentHelper WrapContentHelper;
    private List<PBAllianceGift> giftList = new List<PBAllianceGift>();
    private string generalName = string.Empty;
    private string generalDes = string.Empty;
    public UIPanel giftPanel;
    public GameObject ActivityPanel;
    public UIGrid Grid;
    public GameObject CommonPayInfoPrefab;
    public UICenterOnChild uiCenterOnChild;
    public UIGrid YuanDianGrid;
    public GameObject YuanDianPrefab;
    /// <summary>
    /// Index of the highlighted carousel dot. It starts at 0 and is updated by OnCenterCallBack.
    /// </summary>
    private int lastIndex;
    public GameObject YuanDianPanel;
    /// <summary>
    /// Top-anchor offset of the gift panel. SetPanelAbsolute sets it to -380 or -340 before reading
    /// it, so the initial value is never read.
    /// </summary>
    private int absolute = -540;

    #region 初始化
    void Awake()
    {
        Instance = this;

        base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(19), 0, false);
        // Loaded once here for GetFreeGiftList.
        giftListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceGiftsList") as GameObject;
        if (wrapContent == null)
        {
            wrapContent = GiftParents.GetComponent<UIWrapContent>();
        }
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }
    void OnEnable()
    {
        Game.Instance.AllianceOptResp += S2CGiftOptSuccess;
        Game.Instance.AllianceGiftExpLevelChange += ChangeGiftLevel;
        Game.Instance.AllianceNoticeNewGift += InitAllianceGifts;
        Game.Instance.ItemUpdate += ItemS2CUpdate;
        uiCenterOnChild.onCenter += OnCenterCallBack;
        Game.Instance.S2CGetGiftsLaterEvent += RefreshAllGifts;
    }
    void OnDisable()
    {
        Game.Instance.AllianceOptResp -= S2CGiftOptSuccess;
        Game.Instance.AllianceGiftExpLevelChange -= ChangeGiftLevel;
        Game.Instance.AllianceNoticeNewGift -= InitAllianceGifts;
        Game.Instance.ItemUpdate -= ItemS2CUpdate;
        uiCenterOnChild.onCenter -= OnCenterCallBack;
        Game.Instance.S2CGetGiftsLaterEvent -= RefreshAllGifts;
    }
    //清空按钮
    void ClickClearGiftBtn()
    {
        // The reply's extend value selects the branch in S2CGiftOptSuccess.
        GameSendMsg.C2SAllianceOperate((int)ALLIANCE_OPERATE_TYPE.ALLIANCE_OPERATE_CLEAR_GIFT, 0, "3");
    }
    /// <summary>
    /// 操作物资返回
    /// </summary>
    /// <param name="ays"></param>
    void S2CGiftOptSuccess(S2CAllianceOperate ays)
    {
        LittleLoading.Close();
        // Only clear-gift replies are handled. Extend "1" marks the gift whose index equals
        // be_opt_role_id as NEW, extend "2" removes that gift, and any other value removes every
        // NEW or expired gift.
        if (ays.opt_type == (int)ALLIANCE_OPERATE_TYPE.ALLIANCE_OPERATE_CLEAR_GIFT)
        {
            if (ays.extend == "1")//开启
            {
                foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts)
                {
                    if (gift.index == ays.be_opt_role_id)
                    {
                        // Each match returns at once. That matters in the "2" branch, because
                        // continuing a foreach over a list after Remove throws.
                        gift.state = (int)ALLIANCEGIFTSTATE.NEW;
                        InitAllianceGifts();
                        Game.S2CAllianceGiftOpen();
                        return;
                    }
                }

            }
            else if (ays.extend == "2")//置换
            {
                foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts)
                {
                    if (gift.index == ays.be_opt_role_id)
                    {
                        Game.AlliancesMgr.AllianceInfo.gifts.Remove(gift);
                        InitAllianceGifts();
                        Game.S2CAllianceGiftOpen();
                        return;
                    }
                }
            }
            else//清除
            {
                // Matches are collected first and removed in a second loop, since removing during
                // the foreach enumeration would throw.
                foreach (PBAllianceGift tempgift in Game.AlliancesMgr.AllianceInfo.gifts)
                {

                    if (tempgift.state == (int)ALLIANCEGIFTSTATE.NEW)
                    {
                        giftList.Add(tempgift);
                    }
                    else
                    {
                        // Server milliseconds are converted to seconds to match expire_time. A
                        // gift expiring exactly now counts as expired.
                        long nowTime = Game.GetServerTimeMilliseconds() / 1000;
                        if (tempgift.expire_time - nowTime <= 0)
                        {
                            giftList.Add(tempgift);
                        }
                    }
                }
                foreach (PBAllianceGift gift in giftList)
                {
                    Game.AlliancesMgr.AllianceInfo.gifts.Remove(gift);
                }
                InitAllianceGifts();
                Game.S2CAllianceGiftOpen();
            }


        }
    }
    /// <summary>
    /// Suffix for new gift row names, so the first row created is "giftList100".
    /// UnActiveGiftTransform resets it.
    /// </summary>
    int index = 100;

    void UnActiveGiftTransform()
    {
        index = 100;
        if (GiftParents.transform.childCount > 0)
        {
            for (int i = 0; i < GiftParents.transform.childCount; i++)
            {
                GiftParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Unknown item ids are ignored. If a pending item display exists, its id is set and the item
    /// effect plays from its parent toward its position.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        ExlRow expRow = ExlDataMgr.Item.GetRowById(itemId);
        if (null == expRow)
            return;
        int itemType = (int)expRow.GetRowField(ExlField_Item.ItemType);
        if (Game.ItemsMgr.UpdataItem != null)
        {
            Game.ItemsMgr.UpdataItem.ItemID = itemId;
            GetResAndGoosMgr.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID);
        }
    }
    void ChangeGiftLevel()
    {
        // With exp 1500 and a next-level requirement of 3000, the slider shows 1500/3000 = 0.5.
        int giftLevel = Game.AlliancesMgr.AllianceInfo.gift_level;
        generalName = ExlField_AllianceGiftLv.GetGiftGeneral(giftLevel);
        GiftLevelLab.text = generalName;
        int quality = ExlField_AllianceGiftLv.GetGiftGeneralQua(giftLevel);
        GiftLevelLab.color = Game.DockMgr.GetQualityColor(quality);
        // The requirement is read from the next level's row, giftLevel + 1.
        int upGiftExp = ExlField_AllianceGiftLv.GetGiftUpExp(giftLevel + 1);
        long curGiftExp = Game.AlliancesMgr.AllianceInfo.gift_exp;
        GiftExp.text = GameCoinUtil.ToQianFenHaoString(curGiftExp) + "/" + GameCoinUtil.ToQianFenHaoString(upGiftExp);
        GiftSlider.value = curGiftExp / (float)upGiftExp;
        generalDes = ExlField_AllianceGiftLv.GetGiftGeneralDes(giftLevel);
    }
    //设置描述状态和清空按钮状态
    void OpinionDescState()
    {
        // With no gifts, the clear button is hidden and the description is shown at a fixed
        // position. Otherwise the button is enabled only when some gift is NEW or expired, the
        // same rule the clear branch in S2CGiftOptSuccess removes by.
        if (Game.AlliancesMgr.AllianceInfo.gifts.Count <= 0)
        {
            ClearGiftBtn.SetActive(false);
            GiftDec.gameObject.SetActive(true);
            GiftDec.transform.localPosition = new Vector3(0, -650, 0);
        }
        else
        {
            GiftDec.gameObject.SetActive(false);
            ClearGiftBtn.SetActive(true);
            SetClearBtnState(false);
            foreach (PBAllianceGift tempgift in Game.AlliancesMgr.AllianceInfo.gifts)
            {
                if (tempgift.state == (int)ALLIANCEGIFTSTATE.NEW)
                {
                    SetClearBtnState(true);
                    break;
                }
                else
                {
                    long nowTime = Game.GetServerTimeMilliseconds() / 1000;
                    if (tempgift.expire_time - nowTime <= 0)
                    {
                        SetClearBtnState(true);
                        break;
                    }
                }
            }
        }
    }
    public void SetClearBtnState(bool isenable)
    {
        if (isenable)
        {
            ClearGiftBtn.GetComponent<UIButton>().isEnabled = true;
            ClearGiftLab.color = Color.white;
        }
        else
        {
            ClearGiftBtn.GetComponent<UIButton>().isEnabled = false;
            ClearGiftLab.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
        }
    }
    void UpdateItem(GameObject go, int realIndex)
    {
        // A negative realIndex from the helper becomes its absolute value.
        int index = Mathf.Abs(realIndex);
        InitAllianceGifts2(go, index);
    }

    public void Init()
    {
        GameSendMsg.C2SGetAlliacnePartList((int)ALLIACNE_GET_PARTLIST_TYPE.TYPE_LICENSE);
        ResetUI();
    }
    private void ResetUI()
    {
        // Hides the carousel, cards, dots and gift rows until the reply redraws them.
        SetPanelAbsolute(false);
        ExtendTransformTools.ShowAllChild(Grid.transform, false);
        ExtendTransformTools.ShowAllChild(YuanDianGrid.transform, false);
        ExtendTransformTools.ShowAllChild(GiftParents.transform, false);
    }
    public void RefreshAllGifts()
    {
        InitAllianceGifts();//init原来的数据
        if (Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard())
        {
            InitPayGift();//加载周卡
        }
        else
        {
            SetPanelAbsolute(false);
        }
    }
    void InitAllianceGifts()//只有list是可以使用排序的
    {
        // The header, the button state and then the list are each rebuilt from the manager's
        // current AllianceInfo.
        ChangeGiftLevel();
        OpinionDescState();
        RefreshGifts();
    }
    public void RefreshGifts()
    {
        // Bubble sort in place on the manager's own list, swapping whenever SortGift returns a
        // positive value. InitAllianceGifts2 reads gifts by index from this same list, so this
        // order is the display order. SortGift reads the current time, so the order can change
        // between refreshes.
        List<PBAllianceGift> allianceGifts = Game.AlliancesMgr.AllianceInfo.gifts;
        if (allianceGifts != null)
        {
            PBAllianceGift temp = null;
            int j;
            for (int i = 0; i < allianceGifts.Count - 1; i++)
            {
                for (j = 0; j < allianceGifts.Count - 1 - i; j++)
                {
                    if (SortGift(allianceGifts[j], allianceGifts[j + 1]) > 0)
                    {
                        temp = allianceGifts[j];
                        allianceGifts[j] = allianceGifts[j + 1];
                        allianceGifts[j + 1] = temp;
                    }
                }
            }
        }
        // A null allianceGifts reaches allianceGifts.Count here and throws.
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(allianceGifts.Count, 2.0f, 3.0f, false, false);
        // SpringPanel is NGUI's animated scroll mover. Removing it stops any motion still pending
        // on the panel.
        if (giftPanel.GetComponent<SpringPanel>() != null)
        {
            UnityEngine.Object.Destroy(giftPanel.GetComponent<SpringPanel>());
        }
    }
    void InitAllianceGifts2(GameObject go, int index)
    {
        AllianceGiftsList gift = go.GetComponent<AllianceGiftsList>();
        PBAllianceGift pBAllianceGift = null;
        // An index outside the list leaves the row's previous contents in place.
        if (index < Game.AlliancesMgr.AllianceInfo.gifts.Count && index >= 0)
        {
            pBAllianceGift = Game.AlliancesMgr.AllianceInfo.gifts[index];
        }
        if (pBAllianceGift != null)
        {
            gift.InitAllianceGiftsList(pBAllianceGift);
        }
    }

    List<AllianceGiftsList> totalGift = new List<AllianceGiftsList>();

    /// <summary>
    /// Reuses the first inactive pooled row and reactivates it. Otherwise it instantiates the
    /// prefab under GiftParents and adds it to totalGift.
    /// </summary>
    AllianceGiftsList GetFreeGiftList()
    {
        foreach (AllianceGiftsList obj in totalGift)
        {
            if (obj != null && !obj.gameObject.activeSelf)
            {
                obj.gameObject.SetActive(true);
                return obj;
            }
        }
        GameObject child = NGUITools.AddChild(GiftParents, giftListPrefab);
        child.gameObject.name = "giftList" + index;
        index++;
        if (child == null)
        {
            Debug.LogError("gift list is null");
        }
        AllianceGiftsList en = child.GetComponent<AllianceGiftsList>();
        totalGift.Add(en);
        return en;
    }

    public void OnClickDown()
    {
        // Pressing shows the level name and description stored by ChangeGiftLevel, and releasing
        // closes the tip.
        DesTipMgr.OnenTip(generalName, generalDes, DesTipsParents, new Vector3(-45, -70, 0), true, true);
    }
    public void OnClickUp()
    {
        DesTipMgr.CloseTip();
    }
    /// <summary>
    /// 初始化周卡
    /// </summary>
    public void InitPayGift()
    {
        // Each early exit collapses the carousel area through SetPanelAbsolute(false).
        bool isShowGift = false;
        if (!Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard())
        {
            SetPanelAbsolute(isShowGift);
            return;
        }
        if (Game.AlliancesMgr.AllianceInfo == null)
        {
            SetPanelAbsolute(isShowGift);
            return;
        }
        List<int> cardIdList = Game.AlliancesMgr.WeekCardIdList;
        if (cardIdList == null || cardIdList.Count < 1)
        {
            SetPanelAbsolute(isShowGift);
            return;
        }
        // Existing cards are hidden before reuse, so cards left over from a longer list do not
        // stay visible.
        ExtendTransformTools.ShowAllChild(Grid.transform, false);
        isShowGift = InitGiftList(cardIdList);
        Grid.Reposition();
        SetPanelAbsolute(isShowGift);
    }
    private bool InitGiftList(List<int> cardIdList)
    {
        // Rewards are fetched for a copy of the id list and sorted by PayAcvitityList.CompareLines
        // before display.
        List<S2CPayReward> rewardList = Game.PayMsg.GetRewardListByIdList(new List<int>(cardIdList));
        rewardList.Sort(PayAcvitityList.CompareLines);
        GameDebug.Log("==rewardList==" + rewardList.Count);
        int shownCount = 0;
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (rewardList[i] == null)
            {
                continue;
            }
            GameObject child = ExtendTransformTools.GetOrCreateChild(Grid.transform, shownCount, CommonPayInfoPrefab);
            if (child == null || child.GetComponent<CommonPayInfo>() == null)
            {
                // A child without CommonPayInfo is destroyed and skipped without advancing shownCount, so
                // the next reward reuses that slot index.
                GameObject.Destroy(child);
                continue;
            }
            child.GetComponent<CommonPayInfo>().InitCommonPayInfo(rewardList[i], 2);
            child.SetActive(true);
            shownCount++;
        }
        ///黄点处理
        for (int i = 0; i < shownCount; i++)
        {
            GameObject child = ExtendTransformTools.GetOrCreateChild(YuanDianGrid.transform, i, YuanDianPrefab);
            if (i == lastIndex)
            {
                child.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
            }
            else
            {
                child.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
            }
        }
        // Returns true whenever any rewards were fetched, even if some were skipped.
        return rewardList.Count > 0;
    }
    void OnCenterCallBack(GameObject centeredObject)
    {
        // If the centred card is child 2 and lastIndex is 0, dot 0 is reset, dot 2 is highlighted
        // and lastIndex becomes 2. Indexes beyond the dot count are ignored.
        int centerIndex = ExtendTransformTools.GetChildIndex(Grid.transform, centeredObject);
        if (centerIndex >= 0 && centerIndex < YuanDianGrid.transform.childCount)
        {
            if (lastIndex >= 0 && lastIndex < YuanDianGrid.transform.childCount)
            {
                GameObject tmp = YuanDianGrid.GetChild(lastIndex).gameObject;
                tmp.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
            }
            GameObject go = YuanDianGrid.GetChild(centerIndex).gameObject;
            go.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
            lastIndex = centerIndex;
        }
    }
    void SetPanelAbsolute(bool isShowGift)
    {
        // A shown carousel moves the panel's top anchor to -380, and none moves it to -340.
        if (isShowGift)
        {
            absolute = -380;
        }
        else
        {
            absolute = -340;
        }
        giftPanel.gameObject.SetActive(false);
        ActivityPanel.gameObject.SetActive(isShowGift);
        giftPanel.topAnchor.absolute = absolute;
        giftPanel.GetComponent<UIScrollView>().disableDragIfFits = true;
        giftPanel.gameObject.SetActive(true);
        GiftParents.GetComponent<UIAnchor>().ReAnchorLate();//解决距离顶部有20个剧集无法显示的问题
        // Dots appear only while the carousel shows and more than one weekly card id exists.
        YuanDianPanel.SetActive(isShowGift && Game.AlliancesMgr.WeekCardIdList.Count > 1);
    }
    #endregion
    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private int SortGift(PBAllianceGift x, PBAllianceGift y)
    {
        // A positive result places x after y, and null entries sink to the end. For the same state
        // at time 100, x expiring at 150 and y at 200 gives -1, so x goes first. If x expired at
        // 80, the result is 1. An OPEN x goes after an unexpired FROZEN y and is otherwise ordered
        // by earlier expiry. A FROZEN x goes first while unexpired.
        if (x == null)
        {
            return 1;
        }
        if (y == null)
        {
            return -1;
        }
        long time = Game.GetServerTimeMilliseconds() / 1000;
        if (x.state == y.state)
        {
            if (x.expire_time < y.expire_time)
            {
                if (x.expire_time > time)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (y.expire_time >= time)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }//状态相同
        else if (x.state == (int)ALLIANCEGIFTSTATE.OPEN)
        {
            if (y.state == (int)ALLIANCEGIFTSTATE.FROZEN && y.expire_time > time)
            {
                return 1;
            }
            else
            {
                if (x.expire_time < y.expire_time)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }
        else if (x.state == (int)ALLIANCEGIFTSTATE.FROZEN)
        {
            if (x.expire_time > time)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        else if (x.state != (int)ALLIANCEGIFTSTATE.FROZEN && x.state != (int)ALLIANCEGIFTSTATE.CLOSE)
        {
            // Covers states other than OPEN, FROZEN and CLOSE. Such an x goes after a CLOSE y or
            // any unexpired y, and otherwise goes first.
            if (y.state == (int)ALLIANCEGIFTSTATE.CLOSE)
            {
                return 1;
            }
            else if (y.expire_time > time)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            // Only a CLOSE x reaches here. It goes after an unexpired FROZEN y and before anything
            // else.
            if (y.state == (int)ALLIANCEGIFTSTATE.FROZEN && y.expire_time > time)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }
}
