/*
 * Drives the action area of a building create or upgrade panel. Init stores the server building
 * record and the UI mode, computes the boosted build time through SetSlideChedule, sets the
 * buttons' enabled states and colours from a state code, and shows the gold price. The left button
 * pays gold, optionally after a confirmation dialog, and sends a request with opt_type 1; the
 * right button sends the same request with opt_type 0. Both read mInfo, so Init must run before
 * any click. InitByBuildingMaxLev instead shows a disabled right button and hides the left one,
 * and while enabled the component listens for queue completion to show its controls again.
 */
using UnityEngine;
using net_pb;

public class BuildingRequirementUpUI : MonoBehaviour
{
    public UIButton leftBtnObj;
    public UILabel leftBtnLabel;
    //左按钮金币数量
    public UILabel leftBtnGlodNumLab;
    public UISprite leftBtnGlodSpr;

    public UIButton rightBtnObj;
    public UILabel rightBtnLabel;

    public UILabel RealTime;
    public UILabel GoldLab;
    /// <summary>
    /// Set from the gold argument of Init; OnLeftButtonClick2 compares the player's gold against it
    /// to decide whether to close the window.
    /// </summary>
    private int golds = 0;
    /// <summary>
    /// Boosted build time in seconds, written by SetSlideChedule and read by OnRightButtonClick, so
    /// it always reflects the last record passed in.
    /// </summary>
    private int iRealTime = 0;
    ///档前消息
    private net_pb.S2CBuildingInfo mInfo = null;
    //建筑状态
    private BuildingCreateOrUpgradeState mState = BuildingCreateOrUpgradeState.DEFAULT;

    /// <summary>
    /// Does not assign mInfo, so the queue callback and the click handlers keep using the record
    /// from any earlier Init.
    /// </summary>
    public void InitByBuildingMaxLev(net_pb.S2CBuildingInfo info)
    {
        SetBuildingStateByMaxLev(info);
    }

    private void SetBuildingStateByMaxLev(net_pb.S2CBuildingInfo info)
    {
        rightBtnLabel.text = ExlDataMgr.GetText(1113);
        rightBtnObj.isEnabled = false;
        leftBtnObj.gameObject.SetActive(false);
        RealTime.gameObject.SetActive(false);
        //滑动条
        SetSlideChedule(info);
    }


    private void SetSlideChedule(net_pb.S2CBuildingInfo info)
    {
        if (info == null)
            return;
        // Looks up the next level unless the level already reached the configured cap: with a cap
        // of 30, level 4 reads row 5 and level 30 reads row 30.
        int bLevel = info.level;
        if (bLevel >= int.Parse(ExlField_GameConfig.GetArg2(11)))
        {
            bLevel = int.Parse(ExlField_GameConfig.GetArg2(11));
        }
        else
        {
            bLevel += 1;
        }

        //建筑ID
        ExlRow rowBuilding = ExlDataMgr.Building.GetRowById(info.type);
        // Returning here leaves iRealTime and the RealTime text as the previous call set them.
        if (rowBuilding == null)
            return;
        string buildingName = ExlDataMgr.GetTranslation((string)rowBuilding.GetRowField(ExlField_Building.BuildingName));

        string buildingUpgradeStr = (string)rowBuilding.GetRowField(ExlField_Building.Upgrade);
        ExlData buildingUpgrade = ExlDataMgr.GetDataByName(buildingUpgradeStr);
        ExlRow rowBuildingUpgradeCommon = ExlDataMgr.GetRowByBuildingLevel(buildingUpgrade, bLevel);
        int originalTime = 0;
        // With no row for the level, originalTime stays 0, so the shown time is zero and a right
        // click closes all panels at once.
        if (rowBuildingUpgradeCommon != null)
        {
            originalTime = (int)rowBuildingUpgradeCommon.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
        }
        //加速
        int accSecond = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_BUILDING_SPEED);
        //建造减少的时间
        iRealTime = (int)(originalTime * 1.0f / (1.0f + accSecond / 10000.0f));
        // accSecond is scaled by 10000 and divides the base time, and the int cast truncates: 600
        // s with 5000 gives 600 / 1.5 = 400 s, and 1000 s gives 666 s.
        RealTime.text = DateTimeExtend.ToSmartTimeFormatString(iRealTime);
    }

    //金币字段
    private int GoldCost = 0;

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handler paired with the
        // component's active life, so a disabled panel gets no queue events.
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
    }

    void QueueTimeRefresh(QueueTimeType type)
    {
        if (mInfo == null)
        {
            return;
        }

        // Reacts only to building-queue completion, and only when the stored record's state is 1,
        // by showing the buttons and time label again.
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
            if (mInfo.state == 1)
            {
                SetActive(true);
                RefreshInfo();
            }
        }
    }
    //刷新信息
    void RefreshInfo()
    {
        if (mInfo == null)
        {
            return;
        }

        net_pb.S2CBuildingInfo tInfo = mInfo;

    }

    //设置按钮状态
    public void SetActiveState(int state)
    {
        // Only state 3 changes anything; other values leave the buttons as they are.
        if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            leftBtnLabel.color = UnityEngine.Color.white;
            // Colour channels are given as 0–255 and divided by 255 to get Unity's 0–1 range, here
            // an orange tint for the gold amount.
            leftBtnGlodNumLab.color = new UnityEngine.Color(255 / 255f, 163 / 255f, 0 / 255f);
            leftBtnGlodSpr.color = UnityEngine.Color.white;
            rightBtnObj.isEnabled = true;
            rightBtnLabel.color = UnityEngine.Color.white;
        }
    }

    //初始化数据
    public void Init(net_pb.S2CBuildingInfo info, BuildingCreateOrUpgradeState uiState, int state, int gold, int oldgold)
    {
        mState = uiState;
        mInfo = info;
        //添加滑动条
        SetSlideChedule(info);

        // State 0 disables and greys both buttons, states 1 and 2 enable only the left one, and
        // state 3 enables both; other values keep the current look.
        if (state == 0)
        {
            leftBtnObj.isEnabled = false;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = new UnityEngine.Color(142 / 255f, 142 / 255f, 142 / 255f);
            leftBtnGlodNumLab.color = new UnityEngine.Color(142 / 255f, 142 / 255f, 142 / 255f);
            leftBtnGlodSpr.color = UnityEngine.Color.black;
            rightBtnLabel.color = new UnityEngine.Color(142 / 255f, 142 / 255f, 142 / 255f);
        }
        else if (state == 1)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = UnityEngine.Color.white;
            leftBtnGlodNumLab.color = new UnityEngine.Color(255 / 255f, 163 / 255f, 0 / 255f);
            leftBtnGlodSpr.color = UnityEngine.Color.white;
            rightBtnLabel.color = new UnityEngine.Color(142 / 255f, 142 / 255f, 142 / 255f);
        }
        else if (state == 2)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = UnityEngine.Color.white;
            leftBtnGlodNumLab.color = new UnityEngine.Color(255 / 255f, 163 / 255f, 0 / 255f);
            leftBtnGlodSpr.color = UnityEngine.Color.white;

            rightBtnLabel.color = new UnityEngine.Color(142 / 255f, 142 / 255f, 142 / 255f);

        }
        else if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
            leftBtnLabel.color = UnityEngine.Color.white;
            leftBtnGlodNumLab.color = new UnityEngine.Color(255 / 255f, 163 / 255f, 0 / 255f);
            leftBtnGlodSpr.color = UnityEngine.Color.white;
            rightBtnLabel.color = UnityEngine.Color.white;

        }

        // Applied after the state switch, so a RewardCount of 2 disables the right button even for
        // state 3.
        if (CityBUildingRequireItemMgr.RewardCount == 1)
        {
            if (state == 3)
            {

                rightBtnObj.isEnabled = true;
            }
        }
        else if (CityBUildingRequireItemMgr.RewardCount == 2)
        {
            rightBtnObj.isEnabled = false;
        }

        // Reset so the next Init starts from a count of 0 unless something sets it again.
        CityBUildingRequireItemMgr.RewardCount = 0;
        // ENormal gets text 2009 and every other mode gets text 1113, the same text the max-level
        // layout uses.
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            if (rightBtnLabel != null)
            {
                rightBtnLabel.text = ExlDataMgr.GetText(2009);
            }
        }
        else
        {
            if (rightBtnLabel != null)
            {
                rightBtnLabel.text = ExlDataMgr.GetText(1113);
            }
        }
        golds = gold;

        // The label first shows the new amount with thousands separators, then the animation runs
        // from oldgold to gold.
        leftBtnGlodNumLab.text = GameCoinUtil.ToQianFenHaoString(gold);
        //金币动画
        CommonCostGold.AddCostGold(leftBtnGlodNumLab, oldgold, gold, Vector3.zero);
        GoldCost = gold;
    }

    void SetActive(bool state)
    {
        // Also undoes the hiding done by SetBuildingStateByMaxLev for the left button and the time
        // label.
        leftBtnObj.gameObject.SetActive(state);
        rightBtnObj.gameObject.SetActive(state);
        RealTime.gameObject.SetActive(state);
    }


    /// <summary>
    /// 加速
    /// </summary>
    void OnSpeedUp()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingSpeedUpUI");
    }


    //左按钮
    public void OnLeftButtonClick()
    {
        // Affordability is checked before any confirmation, so a player short of gold gets the
        // message and no dialog.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            //金币不足飘字
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
            return;
        }
        // A nonzero flag shows a dialog with the formatted price whose confirm callback is
        // OnLeftButtonClick2; otherwise the request is sent at once.
        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {
            //建筑金币确认打勾
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)),
                WorldUIMain.Instance.CenterCityUI, OnLeftButtonClick2, null, null, null, string.Empty, 0);
        }
        else
        {
            OnLeftButtonClick2(null);
        }
    }

    public void OnLeftButtonClick2(object obj)
    {
        // ENormal sends the building type and land id, EUpgrade sends only the land id; any other
        // mode sends nothing.
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            GameSendMsg.SendC2SBuild(new C2SBuild()
            {
                build_id = mInfo.type,
                land_id = mInfo.id,
                opt_type = 1
            });
            // The window closes only when gold is strictly greater than the price, so paying
            // exactly the balance leaves it open.
            if (Singleton<Game>.Instance.ClientRoleInfo.gold > golds)
            {
                WorldUIMain.Instance.CloseUIWindow();
            }
            // Opens a five-second loading overlay after the request is sent.
            LittleLoading.Open(5f);
        }
        else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            GameSendMsg.SendC2SUpgrade(new C2SUpgrade()
            {
                land_id = mInfo.id,
                opt_type = 1
            });
            if (Singleton<Game>.Instance.ClientRoleInfo.gold > golds)
            {
                WorldUIMain.Instance.CloseUIWindow();
            }
            LittleLoading.Open(5f);
        }
    }
    //建筑的升级
    public void OnRightButtonClick()
    {
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            GameSendMsg.SendC2SBuild(new C2SBuild()
            {
                build_id = mInfo.type,
                land_id = mInfo.id,
                opt_type = 0
            });
            // The local build queue entry uses the boosted time and the next level, mInfo.level +
            // 1.
            if (Game.ClientControlMgr.IsSelfControlByLv())
            {
                Game.ClientControlMgr.AddBuildingQueue(iRealTime, mInfo.id, mInfo.type, mInfo.level + 1);
            }

            //加个时间消耗为0 立刻关闭
            if (iRealTime <= 0)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
            }
        }
        else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            // The upgrade path sends the request but adds no local queue entry and does not close
            // any panel.
            GameSendMsg.SendC2SUpgrade(new C2SUpgrade()
            {
                land_id = mInfo.id,
                opt_type = 0
            });
            GameDebug.Log("升级在这里加东西");
        }
    }
}
