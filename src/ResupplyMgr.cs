/*
 * Manages the new gashapon activity and item detail popups. InitResupplyMgr groups BoxGacha config
 * rows into activities keyed by order id and reads the refresh cost and opening level;
 * IsShowNewEggBtn and RefreshCurrentActivity pick the activity running at a given server time and
 * remember when the next one starts. The server-reply handlers close the loading indicator and
 * apply results to the current activity or to the library set through ChangeOpenLibrary, which
 * must be set first or they log an error and return. ClickItem opens a detail window or tooltip
 * chosen by an item's type and group.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class ResupplyMgr {

    /// <summary>
    /// Earliest start among activities ending after the current one, or 0 when none do;
    /// IsShowNewEggBtn skips the refresh while serverTime is before it.
    /// </summary>
    long nextStartTime;//下一个活动的起始时间
    bool isOpenedRed;
    int refreshGold;

    int openLevel;

    NewEggLibraryBean openedLibraryBean;

    NewEggActivityBean currentActivity;
    Dictionary<int, NewEggActivityBean> activityDic;//一个activity存了两个分组不同的lib,一个活动随机一种

    int tempBoxId;//上一次显示OpenPanel的id

    public ResupplyMgr() {

    }

    /// <summary>
    /// 初始化扭蛋
    /// </summary>
    public void InitResupplyMgr() {
        //准备扭蛋数据
        ExlRow[] list = ExlDataMgr.BoxGacha.RowList;
        // Null rows, rows IsBoxGaCha accepts and rows not IsInServer are skipped; the rest are
        // grouped by GetOrderId, and the first library of each id also seeds its activity through
        // InitData. The dictionary survives across calls, so a second call adds libraries to the
        // existing activities.
        if (list != null && list.Length > 0) {
            if (activityDic == null) {
                activityDic = new Dictionary<int, NewEggActivityBean>();
            }
            NewEggLibraryBean libBean = null;
            for (int i = 0; i < list.Length; i++) {
                if (list[i] == null) continue;
                libBean = new NewEggLibraryBean();
                libBean.UpdateConfig(list[i]);

                if (libBean.IsBoxGaCha()) continue;
                if (!libBean.IsInServer()) continue;

                if (activityDic.ContainsKey(libBean.GetOrderId())) {
                    activityDic[libBean.GetOrderId()].AddLibrary(libBean);
                } else {
                    NewEggActivityBean newEggBean = new NewEggActivityBean();
                    newEggBean.InitData(libBean);
                    newEggBean.AddLibrary(libBean);
                    activityDic.Add(libBean.GetOrderId(), newEggBean);
                }
            }
        }

        // int.Parse throws if arg1 of config 208 is not a number, while TryParse leaves openLevel
        // at 0 on failure, which GetLevelOpen then passes at any CVBase level of 0 or more.
        refreshGold = int.Parse(ExlField_GameConfig.GetArg1(208));

        int.TryParse(ExlField_GameConfig.GetArg3(208), out openLevel);
    }
    /// <summary>
    /// 当activity不比NewServerWindowUI不一样，强制展示红点
    /// </summary>
    public void OpenActivityPanel() {
        // Nothing in this class sets isOpenedRed back to false.
        isOpenedRed = true;
    }

    public void LookHasGotFirstReward(S2CSeeFirstPirceContentId ays) {
        LittleLoading.Close();
        if (currentActivity != null) {
            currentActivity.RefreshLibrayFirstPirceNum(ays);
        }
    }

    public NewEggBean GetOpenedEggBean(int boxId) {
        if (openedLibraryBean == null) {
            return null;
        }
        return openedLibraryBean.GetBox(boxId);
    }

    /// <summary>
    /// 获取gatcha扭蛋历史记录
    /// </summary>
    /// <param name="ays"></param>
    public void LookHasGotEgg(S2CSeeAllGashaponNew ays) {
        LittleLoading.Close();
        if (openedLibraryBean == null) {
            GameDebug.LogError("==新扭蛋不知道是哪个扭蛋库的==");
            return;
        }
        openedLibraryBean.SetAllGotEgg(ays.gashaponBoxIds);
    }
    /// <summary>
    /// 刷新扭蛋，开始摊开所有扭蛋
    /// </summary>
    /// <param name="ays"></param>
    public void RefreshEgg(PBInt ays) {
        LittleLoading.Close();
        if (openedLibraryBean == null) {
            GameDebug.LogError("==新扭蛋不知道是哪个扭蛋库的==");
            return;
        }
        // Only a value of 1 resets the library; any other value just closes the loading indicator.
        if (ays.value == 1) {
            openedLibraryBean.ResetLibrary();
        }
    }
    /// <summary>
    /// 领取扭蛋
    /// </summary>
    /// <param name="ays"></param>
    public void GetEgg(S2CExtractGashaponNew ays) {
        LittleLoading.Close();
        if (openedLibraryBean == null) { GameDebug.LogError("==新扭蛋不知道是哪个扭蛋库的=="); return; }

        // The activity count is raised and the box marked obtained before Game.C2CGetEgg passes
        // the reply on.
        currentActivity.AddEggNum();

        openedLibraryBean.GetEgg(ays.clientBoxId, ays.boxId, true);

        Game.C2CGetEgg(ays.clientBoxId, ays);
    }
    /// <summary>
    /// 获取gatcha扭蛋数量
    /// </summary>
    /// <param name="ays"></param>
    public void GetEggNum(PBInt ays) {
        if (currentActivity != null) {
            currentActivity.SetEggNum(ays.value);
        }
    }

    /// <summary>
    /// 改变用于显示的扭蛋库
    /// </summary>
    /// <param name="libBean"></param>
    public void ChangeOpenLibrary(NewEggLibraryBean libBean) {
        // A null library leaves openedLibraryBean null, so the egg handlers log an error until a
        // library is chosen again.
        if (libBean == null) {
            ClearLibrary();
        }
        openedLibraryBean = libBean;
    }

    public void ClearLibrary() {

    }

    public void ChangeClickBox(int boxId) {
        tempBoxId = boxId;
    }

    public int GetCurrentLibCount() {
        if (currentActivity == null) return 0;
        if (currentActivity.GetLibraryList() == null) return 0;
        return currentActivity.GetLibraryList().Count;
    }

    public NewEggLibraryBean GetCurrentLib(int index) {
        if (currentActivity == null) return null;
        if (currentActivity.GetLibraryList() == null) return null;
        // Out-of-range indexes give null instead of throwing.
        if ((index < 0) || (index >= currentActivity.GetLibraryList().Count)) return null;

        return currentActivity.GetLibraryList()[index];
    }

    /// <summary>
    /// Level and module switch are checked first. Inside the running window, with start and end
    /// both exclusive, the answer is true without a refresh; before nextStartTime it is false;
    /// anything else re-selects the activity. While nextStartTime is 0, as at startup, every call
    /// past the window test refreshes.
    /// </summary>
    public bool IsShowNewEggBtn(long serverTime) {
        if (!GetLevelOpen()) return false;
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.NewEgg)) return false;

        bool isShow = false;

        if (currentActivity == null) {
            if (nextStartTime > serverTime) {//没到活动开始时间
                return isShow;
            }
            return RefreshCurrentActivity(serverTime);
        } else {
            if ((currentActivity.GetStartTime() < serverTime) && (currentActivity.GetEndTime() > serverTime)) {
                isShow = true;
            } else if (nextStartTime > serverTime) {//没到活动开始时间
                isShow = false;
            } else {
                return RefreshCurrentActivity(serverTime);
            }
        }
        return isShow;
    }

    private bool RefreshCurrentActivity(long serverTime) {
        if (activityDic == null) {
            return false;
        }
        // Still running, so the selection and nextStartTime stay as they are.
        if (currentActivity != null && currentActivity.GetStartTime() < serverTime && currentActivity.GetEndTime() > serverTime) {
            return true;
        }

        currentActivity = null;
        nextStartTime = 0;

        long curActiviEndTime = 0;

        // The first activity in dictionary order whose IsShow is true becomes current; activities
        // after it get no RefreshLibrary in this pass.
        foreach (int activityId in activityDic.Keys) {
            activityDic[activityId].RefreshLibrary(serverTime);
            if (activityDic[activityId].IsShow(serverTime)) {
                currentActivity = activityDic[activityId];
                curActiviEndTime = currentActivity.GetEndTime();
                break;
            }
        }

        // Among activities ending after the current one, or any activity when none is running, the
        // earliest start time is kept as nextStartTime.
        foreach (int activityId in activityDic.Keys) {
            // Example: current ends at 500, A runs 600 to 900, B runs 550 to 700, so nextStartTime
            // becomes 550. The current activity is excluded because its end is not strictly
            // greater; with none current, curActiviEndTime 0 admits every activity ending after 0.
            if (activityDic[activityId].GetEndTime() > curActiviEndTime) {
                if (nextStartTime == 0) {
                    nextStartTime = activityDic[activityId].GetStartTime();
                }
                if (nextStartTime > activityDic[activityId].GetStartTime()) {
                    nextStartTime = activityDic[activityId].GetStartTime();
                }
            }
        }
        return currentActivity != null;
    }

    public int GetCurrentActivityId() {
        if (currentActivity != null) {
            return currentActivity.GetActivityId();
        }
        return -1;
    }

    public int GetCurrentLibId() {
        if (openedLibraryBean != null) {
            return openedLibraryBean.GetContentId();
        }
        return -1;
    }

    public NewEggActivityBean GetCurrentActivity() {
        return currentActivity;
    }

    public NewEggLibraryBean GetOpenedLib() {
        return openedLibraryBean;
    }

    public int GetRefreshGold() {
        return refreshGold;
    }

    /// <summary>
    /// E.g. openLevel 10 needs a CVBase level of 10 or more.
    /// </summary>
    public bool GetLevelOpen() {
        return openLevel <= Game.CityMgr.BuildLevel(BuildingType.CVBase);
    }

    public bool GetOpenedRed() {
        return isOpenedRed;
    }

    #region 道具的合成
    /// <summary>
    /// Item 0 does nothing. Checks run in order: CVEQUIP type, the hero-like type range, item
    /// group, then the generic tooltip. A CVEQUIP item without a CVEquipment row does not return
    /// here and goes on to the group checks.
    /// </summary>
    public void ClickItem(int itemID, int count, GameObject gameObject)
    {
        if (itemID == 0)
        {
            return;
        }
        int _id = ExlField_Item.GetItemType(itemID);
        if (_id == (int)PBNoInfoType.CVEQUIP)
        {
            ExlRow row = ExlDataMgr.CVEquipment.GetRowById(itemID);
            if (row != null)
            {
                ComponentBase comp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec");
                var desinfo = (DecomposeDec)comp;
                desinfo.InitDecomposeDec(itemID);

                return;
            }
        }
        else if ((_id >= (int)PBNoInfoType.HERO && _id <= (int)PBNoInfoType.GACHA) || _id == (int)PBNoInfoType.REBIRTH_HERO_CRYSTAL)
        {
            //英雄碎片
            ComponentBase comp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroItemDetailUI");
            var desinfo = (PowerAreaOtherHeroDetailUI)comp;
            // Types from HERO through GACHA and REBIRTH_HERO_CRYSTAL reach here. arg2 is
            // overridden for GACHA and rebirth crystals, and the GeniusGrow row is found by line
            // of arg3 for HERO, by QuaTier of arg3 for types above HERO up to GACHA, and by
            // QuaTier of arg2 for rebirth crystals.
            int arg1 = ExlField_Item.GetItemArg1(itemID);
            int arg2 = ExlField_Item.GetItemArg2(itemID);
            int arg3 = ExlField_Item.GetItemArg3(itemID);
            //赛代碎片是通过G值去找越界的，自己做特殊处理了
            if (_id == (int)PBNoInfoType.GACHA)
            {
                arg2 = (int)PBSubType.Gacha;
            }
            //重计算武勋碎片是通过G值去找越界的，自己做特殊处理了
            if (_id == (int)PBNoInfoType.REBIRTH_HERO_CRYSTAL)
            {
                arg2 = (int)PBSubType.RebirthCrystal;
            }
            ExlRow row = null;
            double count1 = 0.0D;
            if (_id == (int)PBNoInfoType.HERO)
            {
                row = ExlField_GeniusGrow.GetRowByLine(arg3);
            }
            //赛代碎片是通过G值去找越界的
            if (_id > (int)PBNoInfoType.HERO && _id <= (int)PBNoInfoType.GACHA)
            {
                row = ExlField_GeniusGrow.GetRowByQuaTier(arg3);
            }
            //重计算武勋外宿碎片是通过G值去找越界的，自己做特殊处理了
            if (_id == (int)PBNoInfoType.REBIRTH_HERO_CRYSTAL)
            {
                row = ExlField_GeniusGrow.GetRowByQuaTier(arg2);
            }
            // Gacha and rebirth entries with a row show its QuaTier value; every other case gets
            // GetPointByLevel with arg2, which also runs when row is null.
            if (arg2 == (int)PBSubType.RebirthCrystal && row != null)
            {
                count1 = (int)row.GetRowField(ExlField_GeniusGrow.QuaTier);
            }
            else if (arg2 == (int)PBSubType.Gacha && row != null)
            {//赛代
                count1 = (int)row.GetRowField(ExlField_GeniusGrow.QuaTier);

            }
            else
            {
                //通过数值表的等级对应锚的值
                count1 = ExlField_GeniusGrow.GetPointByLevel(row, arg2);
            }
            desinfo.InitPowerAreaHeroDetailUI(arg1, arg2, count1);
            //赛代碎片，重计算武勋外宿碎片显示的武将界面不太一样
            if (_id == (int)PBNoInfoType.GACHA || _id == (int)PBNoInfoType.REBIRTH_HERO_CRYSTAL)
            {
                desinfo.ShowItemHero();
            }
            return;
        }
        int _group = ExlField_Item.GetItemGroup(itemID);
        if (_group == (int)ItemGroupType.CVTEMP)
        {
            int _cvId = ExlField_Item.GetItemArg1(itemID);
            // The carrier shown is built locally from the item's arg1 at level 1 with no
            // experience, not read from the player's data.
            if (itemID > 0)
            {
                S2CAirCraftCarrier _PBAirData = new S2CAirCraftCarrier();
                _PBAirData.exp = 0;
                _PBAirData.infoId = _cvId;
                _PBAirData.level = 1;
                //写死了 为了开场就是专属
                _PBAirData.colorQuality = 1;
                ComponentBase comp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesPanel", -500);
                var desinfo = (CVDesPanel)comp;
                desinfo.Init(_PBAirData, true);
            }
        }
        else if (_group == (int)ItemGroupType.AIRCRAFT_NOPUTON)//载机
        {
            ComponentBase comp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI");
            var info = (AirInfoUI)comp;
            // A level 1 plane item is built from the item id alone and passed to the window with
            // its AirPlane row.
            PBItem item = new PBItem();
            PBPlaneInfo plane_info = new PBPlaneInfo();
            plane_info.level = 1;
            plane_info.plane_id = itemID;
            item.item_id = itemID;
            item.plane = plane_info;

            var row = ExlDataMgr.AirPlane.GetRowById(itemID);
            info.InitAirInfoState(item, row);
            info.SetInfoShow();
            info.setCheckDecBtn(true);
			WorldUIMain.Instance.HideWeakGuide ();
        }
        else
        {
            //协议提示
            if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(itemID) == true)
            { return; }

            // When TipMessageMgr shows its own box for the item, no tooltip opens here.
            string _lab = string.Empty;
            string desc = string.Empty;
            string Name = string.Empty;
            //道具提示
            ExlRow temp = ExlDataMgr.Item.GetRowById(itemID);
            float _pX = 0;
            if (temp != null)
            {
                // string.Format throws when the description uses a placeholder index above 0; the
                // exception is only logged and _lab stays empty, so desc fills the tooltip
                // instead.
                try
                {
                    _lab = string.Format(ExlDataMgr.GetTranslation(temp.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(itemID)));
                }
                catch
                {
                    GameDebug.Log("有异常了     ItemId: " + itemID);
                }

                desc = ExlDataMgr.GetTranslation(temp.GetRowField(ExlField_Item.ItemDescription).ToString());
                int type = int.Parse(temp.GetRowField(ExlField_Item.ItemType).ToString());
                Name = RewardTools.GetRewardNameLab(type, itemID, count);
                //没有帮助，只做提示
                if (desc == "0")
                    desc = string.Empty;
            }
            //提示没有数据
            if (desc == string.Empty)
            {
                // Name is shown only when _lab is exactly "0": a translated description of "0"
                // empties desc and formats into _lab as "0", so the reward name appears.
                if (_lab != "0")
                {
                    DesTipMgr.OnenTip(string.Empty, _lab, gameObject, new Vector3(_pX, 20, 0));
                }
                else
                {
                    DesTipMgr.OnenTip(string.Empty, Name, gameObject, new Vector3(_pX, 20, 0));
                }
            }
            else
            {
                // With a description, Name becomes the title and the owned-count text is preferred
                // over the raw description.
                DesTipMgr.OnenTip(Name, string.IsNullOrEmpty(_lab) ? desc : _lab, gameObject, new Vector3(_pX, 123, 0), true);
            }
        }

    }
    #endregion
}
