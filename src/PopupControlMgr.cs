/*
 * Queues popup windows and shows them one at a time, in the priority order given by a
 * comma-separated list of popup types read from game config. SetPopInfo turns a type and its
 * arguments into a PopupStractInfo, ranks it by its position in ConfigStr and keeps at most one
 * entry per type. Playback starts from InitPlay or OverCallNext: PlayNowPop checks its guards,
 * sorts the queue, shows the head and sets IsOpening. When that window ends, OverCallNext removes
 * the head and plays the next entry. InitWork must run before any entry can be ranked, because
 * GetPopIndex returns -1 while ConfigStr is null, and SetPopupType then queues nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// One queued popup. order is its rank (lower plays first), and infoType picks the window that
/// PlayPopupWindow opens. The other fields carry only what a given type needs: the building info
/// for type 1, PayId for types 4, 10 and 11, CVID for type 6 and GoodsID for type 7.
/// </summary>
public class PopupStractInfo
{
    /// <summary>
    /// Stays -1 until SetPopupType assigns it. PopSort compares it in ascending order.
    /// </summary>
    public int order = -1;
    /// <summary>
    /// Same number as the PopType passed to SetPopupType, and the key used to keep one entry per
    /// type in the queue.
    /// </summary>
    public int infoType;
    public net_pb.S2CBuildingInfo CVBuildingInfo;

    public CityOutControl cityOutControl;
    public int PayId;
    public int LoginDayCount;
    /// <summary>
    /// With Normal the popup plays in any view. With InCity or InWorld, PlayPopupWindow holds the
    /// entry until the player is in the matching view.
    /// </summary>
    public PopupControlShowType ShowType;
    public int isTrigger;
    public int CVID;
    public bool IsUPDate;
    public int GoodsID;
}


public class PopupControlMgr
{
    /// <summary>
    /// Pending popups, with at most one per infoType. After sorting, the head is the entry on
    /// screen, and only OverCallNext removes it.
    /// </summary>
    public List<PopupStractInfo> PopupDic;

    public bool IsOpen;

    public bool IsOnceOpenCvBaseUp = true;
    public bool IsOnceOpenCvUp = true;

    /// <summary>
    /// True while a queued popup is on screen. PlayNowPop does nothing while it is set, and
    /// OverCallNext clears it before moving on.
    /// </summary>
    public bool IsOpening = false;

    /// <summary>
    /// Kept from the last SetPopInfo call, because types 6 and 7 read their id straight from index
    /// 1.
    /// </summary>
    private object[] ParamsList;

    /// <summary>
    /// Queues a popup but does not show it; showing waits for InitPlay or OverCallNext. Index 0 is
    /// the type, 1 the argument and 2 the trigger flag, and missing optional values become 0. For
    /// example, SetPopInfo(4, 1001) queues type 4 with PayId 1001 and isTrigger 0. Each value must
    /// be a boxed int, or the cast throws.
    /// </summary>
    public void SetPopInfo(params object[] paramsList)
    {
        ParamsList = paramsList;
        newPopupStractInfo = null;
        if (PopupDic == null)
        {
            PopupDic = new List<PopupStractInfo>();
        }


        // Reset so that a call with no parameters leaves no rank from an earlier call.
        oderindex = -1;
        if (paramsList != null && paramsList.Length > 0)
        {
            SetPopupType(
               (int)paramsList[0],
                paramsList.Length > 1 ? (int)paramsList[1] : 0,
                paramsList.Length > 2 ? (int)paramsList[2] : 0);
        }
    }
    /// <summary>
    /// Every case follows the same steps: rank the type, build an entry only if the type appears in
    /// ConfigStr, then drop it if that type is already queued. An early return leaves
    /// newPopupStractInfo pointing at the dropped entry.
    /// </summary>
    void SetPopupType(int PopType, int arg, int _isTrigger = 0)
    {
        GameDebug.Log(" " +
            " PopupControlMgr " +
            " SetPopupType " +
            " PopType :" + PopType + ",  arg : " + arg + ",_isTrigger : " + _isTrigger);

        // Types with no case here, such as 3, 9 and 12, are ignored and never queued.
        switch (PopType)
        {
            case 1:      // 升级开功能奖励界面

                // A result of -1 means type 1 is not in the configured list, so nothing is built.
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    // Snapshots building 1 at queue time. PlayPopupWindow later reads its type and
                    // level for the reward panel.
                    newPopupStractInfo.CVBuildingInfo = Game.CityMgr.GetBuildingInfoById(1);

                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    // A type that is already queued keeps its first entry, and the new one is
                    // discarded, whatever its arguments.
                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 2:   // 英雄升级

                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 5:     //CV 配置表 付费弹框

                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 3;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 4:    //积分满屏奖励   
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 1;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    // Unlike the other types, this reward waits until the player is in the city
                    // view before it plays.
                    newPopupStractInfo.ShowType = PopupControlShowType.InCity;
                    if (arg != 0 || arg != -1)
                    {
                        // PlayPopupWindow passes this PayId to the full-screen reward window.
                        newPopupStractInfo.PayId = arg;
                    }

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 0:       //登录奖励 
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {

                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 6:         //节日促销
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    // Reads index 1 from the stored parameters, so this type needs at least two
                    // parameters, or the indexing throws.
                    newPopupStractInfo.CVID = (int)ParamsList[1];
                    // Config row 173 supplies the day count as text. A non-numeric value makes
                    // int.Parse throw before the entry is queued.
                    newPopupStractInfo.LoginDayCount = int.Parse(ExlField_GameConfig.GetArg1(173));
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 7:           //活动礼包
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.GoodsID = (int)ParamsList[1];
                    // Same config row as the holiday promotion, but its second argument.
                    newPopupStractInfo.LoginDayCount = int.Parse(ExlField_GameConfig.GetArg2(173));
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 8:       //强制回到主城
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 10:    //回归礼包弹窗
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;
                    if (arg != 0 || arg != -1)
                    {
                        newPopupStractInfo.PayId = arg;
                    }

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 11:     // 新手福利弹窗
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;
                    if (arg != 0 || arg != -1)
                    {
                        newPopupStractInfo.PayId = arg;
                    }

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 13:     //0元购
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    // The rank here is the literal 13, not the position that GetPopIndex returned.
                    // The index check still decides whether the entry is queued at all.
                    newPopupStractInfo.order = 13;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 14:     //初雪礼包
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    // As with type 13, the rank is the literal 14, and the config position only
                    // gates queueing.
                    newPopupStractInfo.order = 14;
                    newPopupStractInfo.infoType = PopType;
                    newPopupStractInfo.LoginDayCount = 99;
                    newPopupStractInfo.isTrigger = _isTrigger;
                    newPopupStractInfo.ShowType = PopupControlShowType.Normal;

                    for (int i = 0; i < PopupDic.Count; i++)
                    {
                        if (newPopupStractInfo.infoType == PopupDic[i].infoType)
                        {
                            return;
                        }
                    }
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Comma-separated popup types in priority order. It is loaded once by InitWork and then read
    /// on every GetPopIndex call.
    /// </summary>
    public string ConfigStr;

    int loginDayCount;

    /// <summary>
    /// Sets IsOpen only when daycount is 1, and stores the day count. ConfigStr is fetched from
    /// GameConfig row 106 only while it is still empty, so later calls keep the first list loaded.
    /// If the row is missing, ConfigStr stays null and nothing can be queued.
    /// </summary>
    public void InitWork(int daycount)
    {
        if (daycount == 1)
        {
            IsOpen = true;
        }
        else
        {
            IsOpen = false;
        }


        loginDayCount = daycount;
        if (string.IsNullOrEmpty(ConfigStr))
        {
            ExlRow tempRow = ExlDataMgr.GameConfig.GetRowById(106);
            if (tempRow != null)
            {
                ConfigStr = tempRow.GetRowField(ExlField_GameConfig.Arg1).ToString();
            }
        }
    }

    private string[] configStrArr;
    /// <summary>
    /// Returns the zero-based position of inputType in ConfigStr, or -1 if it is absent or the list
    /// is not loaded. With "0,1,5", type 5 gives 2 and type 7 gives -1. That position becomes the
    /// entry's order. The string is split again on each call.
    /// </summary>
    public int GetPopIndex(int inputType)
    {
        if (ConfigStr == null)
        {
            return -1;
        }
        configStrArr = ConfigStr.Split(',');
        if (configStrArr.Length <= 0)
        {
            return -1;
        }
        for (int i = 0; i < configStrArr.Length; i++)
        {
            // Any entry that is not an integer makes int.Parse throw, even when the type being
            // looked up comes earlier in the list.
            if (int.Parse(configStrArr[i]) == inputType)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// While set, StopPlay returns false, and both OverCallNext and PlayNowPop stop.
    /// </summary>
    public bool NowOpen;

    //0元购
    public net_pb.S2CZeroBuyInfo ZeroBuyInfo;

    /// <summary>
    /// Called when a shown popup ends. If StopPlay blocks, it returns before removing anything, so
    /// the head entry stays queued and IsOpening stays set. Otherwise it removes the head, clears
    /// IsOpening and tries the next popup.
    /// </summary>
    public void OverCallNext(int CallType = 0)
    {
        if (!StopPlay())
        {
            return;
        }
        if (PopupDic != null && PopupDic.Count > 0)
        {
            // Removes the head, which PlayNowPop sorted and showed last.
            PopupDic.Remove(PopupDic[0]);


        }
        IsOpening = false;
        PlayNowPop();
    }


    /// <summary>
    /// Shows the highest-priority entry, provided nothing is open, no guide is running and the
    /// section task is not at section 1. Each guard returns without changing the queue, so a later
    /// InitPlay or OverCallNext can retry. The entry stays in PopupDic while shown.
    /// </summary>
    void PlayNowPop()
    {
        if (IsOpening)
        {
            return;
        }
        if (!StopPlay())
        {
            return;
        }
        if (UIGuideMgr.gettype())
        {
            return;
        }
        if (SectionTaskBtn.Instance != null && SectionTaskBtn.Instance.CurrSection == 1)
        {
            return;
        }

        if (PopupDic != null && PopupDic.Count > 0)
        {
            // Sorts just before showing, because entries are appended in call order, not rank
            // order.
            SortPopWindow();

            PlayPopupWindow(PopupDic[0]);


        }
        else
        {
            // An empty queue leaves the manager idle, so the next InitPlay starts fresh.
            IsOpening = false;
        }

    }

    /// <summary>
    /// Opens the window for one entry's type. When a show type does not match the current view, or
    /// a type's data is missing (types 7, 10 and 11), it returns with IsOpening still false and the
    /// entry still at the head. The entry is then tried again on the next PlayNowPop call.
    /// </summary>
    void PlayPopupWindow(PopupStractInfo _popupStractInfo)
    {
        if (_popupStractInfo != null)
        {
            newPopupStractInfo = _popupStractInfo;
        }
        // For InCity or InWorld entries, the current view is read from WorldUIMain.isInWorld and
        // must match the entry's show type.
        if (_popupStractInfo.ShowType != PopupControlShowType.Normal)
        {
            PopupControlShowType tempType = PopupControlShowType.Normal;
            if (WorldUIMain.Instance.isInWorld)
            {
                tempType = PopupControlShowType.InWorld;
            }
            else
            {
                tempType = PopupControlShowType.InCity;
            }
            if (tempType != _popupStractInfo.ShowType)
            {
                return;
            }
        }
        GameDebug.Log("_popupStractInfo.infoType         " + _popupStractInfo.infoType);
        switch (_popupStractInfo.infoType)
        {
            case 1:       // 升级开功能奖励界面
                IsOpening = true;

                // Uses the building snapshot taken when the entry was queued, not the building's
                // current state.
                Game.LevelUpRewardManger.OpenRewardPanel(_popupStractInfo.CVBuildingInfo.type, _popupStractInfo.CVBuildingInfo.level);
                break;
            case 2:         //英雄升级

                IsOpening = true;
                HeroLevelUpBox.ShowHeroLevelBox();
                break;

            case 4:     //积分满屏奖励   
                IsOpening = true;
                FullScreenReward._instance.OpenFullScreenRewardUI(_popupStractInfo.PayId);
                break;
            case 5:     //CV 配置表 付费弹框
                IsOpening = true;

                // The window's init runs only when the opened component really is a CvGoldBuyItem.
                // Its data comes from the live CVMgr state, not from the queued entry.
                ComponentBase tempBase5 = WorldUIMain.Instance.OpenWindowsBaseByPay("Prefabs/Base/CvGoldBuyItem", false);
                if (tempBase5 as CvGoldBuyItem != null)
                {
                    (tempBase5 as CvGoldBuyItem).CvGoldInit(Game.CVMgr.nowID, Game.CVMgr.isUPdate, Game.CVMgr.isNewBuy, (int)Game.CVMgr.resTime);
                }


                break;
            case 0:       //登录奖励 
                IsOpening = true;

                if (LoginRewardBtn.Instance != null)
                {
                    LoginRewardBtn.Instance.ClickLoginReward();
                }
                break;

            case 6:         //节日促销
                IsOpening = true;
                ComponentBase tempBase7 = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayHolidayPromotionPanel", 0);
                if (tempBase7 as PayHolidayPromotionCV != null)
                {
                    (tempBase7 as PayHolidayPromotionCV).CvGoldInit(_popupStractInfo.CVID, 0);
                }
                break;
            case 7:       //活动礼包
                // IsOpening is set only when the gift with GoodsID is found, so an unknown id
                // leaves the queue idle with this entry at its head.
                net_pb.S2CPayReward temp7 = Game.PayMsg.GetPayRewardById(_popupStractInfo.GoodsID);
                if (temp7 != null)
                {
                    IsOpening = true;
                    ComponentBase tempBase8 = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayActivityGiftUI", 0);
                    if (tempBase8 as PayActivityGiftUI != null)
                    {
                        (tempBase8 as PayActivityGiftUI).InitPayActivityGiftUI(temp7);
                    }
                }
                break;
            case 8:       //强制回到主城
                IsOpening = true;

                WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/StrongChangeWorldPos", 0);

                break;
            case 10:       //回归礼包
                // With no reward list, IsOpening stays false and the entry stays at the head of
                // the queue, as the activity gift does.
                if (Game.PayMsg.ReturnRewardInfoList != null)
                {
                    IsOpening = true;
                    ReturnToTheReward.OpenRewardPanel(Game.PayMsg.ReturnRewardInfoList, Game.PayMsg.ReturnRewardMailId, ReturnGiftBag.ReturnToThePlayer);
                }

                break;
            case 11:       //新手福利
                // Uses the same reward list and mail id as type 10. Only the gift bag kind passed
                // to the panel differs.
                if (Game.PayMsg.ReturnRewardInfoList != null)
                {
                    IsOpening = true;
                    ReturnToTheReward.OpenRewardPanel(Game.PayMsg.ReturnRewardInfoList, Game.PayMsg.ReturnRewardMailId, ReturnGiftBag.TheNovicePlayers);
                }

                break;
            case 13:       //0元购
                IsOpening = true;
                if (ZeroBuyInfo != null)
                {
                    Game.ZeroGoldBuyMgr.OpenZeroGoldBuyUI();
                }

                break;
            case 14:        //初雪礼包
                // Opens the alliance first-move window with no per-entry data.
                IsOpening = true;

                Game.AlliancesMgr.OpenAllianceCSPFirstMoveUI();
                break;
        }
    }

    /// <summary>
    /// Orders the queue in place by rank, lowest first.
    /// </summary>
    void SortPopWindow()
    {
        PopupDic.Sort(PopSort);
    }

    /// <summary>
    /// Ascending comparison on order. List.Sort is not stable, so entries with equal order have no
    /// guaranteed relative order.
    /// </summary>
    int PopSort(PopupStractInfo a, PopupStractInfo b)
    {
        if (a.order > b.order)
            return 1;
        else if (a.order < b.order)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// The entry most recently built by SetPopupType or handed to PlayPopupWindow.
    /// </summary>
    private PopupStractInfo newPopupStractInfo;





    /// <summary>
    /// Returns true when the queue is empty or holds only a hero level-up entry (type 2). With
    /// entries of types 2 and 4 queued, it returns false.
    /// </summary>
    public bool IsGoOn()
    {
        if (PopupDic == null || PopupDic.Count <= 0)
        {
            return true;
        }
        if (PopupDic.Count == 1 && PopupDic[0].infoType == 2)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Position from the last GetPopIndex call in SetPopupType. SetPopInfo resets it to -1 on each
    /// call.
    /// </summary>
    private int oderindex = -1;
    /// <summary>
    /// Entry point for starting playback, with the same guards as PlayNowPop.
    /// </summary>
    public void InitPlay()
    {
        PlayNowPop();
    }
    /// <summary>
    /// Returns true when popups may play, and false while a guide is active or NowOpen is set.
    /// NowOpen is read through the global Game.PopupControlMgr, not through this instance.
    /// </summary>
    public bool StopPlay()
    {
        if (UIGuideMgr.gettype() || Game.PopupControlMgr.NowOpen)
        {
            return false;
        }
        return true;
    }
}
