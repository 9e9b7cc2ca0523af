/*
 * Shows the player's power values and rankings in five categories, and its buttons send the player
 * to places that raise each one. Enabling the panel opens a loading indicator and requests the
 * ranking; the response event subscribed in Awake closes it and calls init, which reads values
 * from RoleData and ranks from RankingMgr under the shared keys 35 to 39. setRanking turns each
 * rank into label text and a font size, and the click handlers close this panel before guiding the
 * player to a quest or a building.
 */
using UnityEngine;
using UnityEngine;
using LitJson;

/// <summary>
/// 战斗力排名界面
/// </summary>
public class PowerUI : ComponentBase
{
    public UILabel buildingPower;
    public UILabel buildingPowerRanking;
    

    public UILabel technologyPower;
    public UILabel technologyPowerRanking;

    public UILabel shipPower;
    public UILabel shipPowerRanking;

    public UILabel carrierPower;
    public UILabel carrierPowerRanking;

    public UILabel planePower;
    public UILabel planePowerRanking;

    /// <summary>
    /// Ranks start at -1 and keep the last received value when a later response lacks that key;
    /// setRanking treats any negative value as unranked.
    /// </summary>
    int buildingPowerRankingNUM = -1;
    int technologyPowerRankingNUM = -1;
    int shipPowerRankingNUM = -1;
    int carrierPowerRankingNUM = -1;
    int planePowerRankingNUM = -1;

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the handler stays attached while the
        // panel is hidden and shown again.
        Game.Instance.OnS2CUserRankingEvt += new Game.OnS2CUserRankingDel(Instance_OnS2CUserRankingEvt);

        GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        CommonUITitleSmall cs = NGUITools.AddChild(gameObject, go).GetComponent<CommonUITitleSmall>();
        
        cs.Init(ExlDataMgr.GetText(6108),0,false);


  
    }
    void OnEnable()
    {
        // Each enable requests the ranking again; the loading indicator, opened with 10 seconds,
        // is closed when the response event arrives.
        LittleLoading.Open(10f);
        GameSendMsg.C2SSendUserRanking(Game.Instance.ClientRoleInfo.role_id);
    }

    void OnDestroy()
    {
        Game.Instance.OnS2CUserRankingEvt -= new Game.OnS2CUserRankingDel(Instance_OnS2CUserRankingEvt);
    }

    void Instance_OnS2CUserRankingEvt()
    {
        LittleLoading.Close();
        init();
    }

    void init() {
        // A missing key leaves that label's previous text in place.
        if (Game.Instance.RoleData.ContainsKey(35))
        {
            buildingPower.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.RoleData[35]);
        }
        if (Game.Instance.RoleData.ContainsKey(36))
        {
            technologyPower.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.RoleData[36]);
        }
        if (Game.Instance.RoleData.ContainsKey(37))
        {
            shipPower.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.RoleData[37]);
        }
        if (Game.Instance.RoleData.ContainsKey(38))
        {
            carrierPower.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.RoleData[38]);
        }
        if (Game.Instance.RoleData.ContainsKey(39))
        {
            planePower.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.RoleData[39]);
        }

        // Per-category rank cap from the stats table; a value of 0 or less turns off the capped
        // display in setRanking.
        int buildingPowerRankingInPackageNumber = ExlField_Stats.GetRankNuber(35);
        int technologyPowerRankingInPackageNumber = ExlField_Stats.GetRankNuber(36);
        int shipPowerRankingInPackageNumber = ExlField_Stats.GetRankNuber(37);
        int carrierPowerRankingInPackageNumber = ExlField_Stats.GetRankNuber(38);
        int planePowerRankingInPackageNumber = ExlField_Stats.GetRankNuber(39);


        if (Game.RankingMgr.userRanking.ContainsKey(35)) {
            buildingPowerRankingNUM = Game.RankingMgr.userRanking[35];
        }
        if (Game.RankingMgr.userRanking.ContainsKey(36)) {
            technologyPowerRankingNUM = Game.RankingMgr.userRanking[36];
        }
        if (Game.RankingMgr.userRanking.ContainsKey(37)) {
            shipPowerRankingNUM = Game.RankingMgr.userRanking[37];
        }
        if (Game.RankingMgr.userRanking.ContainsKey(38))
        {
            carrierPowerRankingNUM = Game.RankingMgr.userRanking[38];
        }
        if (Game.RankingMgr.userRanking.ContainsKey(39))
        {
            planePowerRankingNUM = Game.RankingMgr.userRanking[39];
        }


        setRanking(buildingPowerRankingNUM, buildingPowerRanking, buildingPowerRankingInPackageNumber);
        setRanking(technologyPowerRankingNUM, technologyPowerRanking, technologyPowerRankingInPackageNumber);
        setRanking(shipPowerRankingNUM, shipPowerRanking, shipPowerRankingInPackageNumber);
        setRanking(carrierPowerRankingNUM, carrierPowerRanking, carrierPowerRankingInPackageNumber);
        setRanking(planePowerRankingNUM, planePowerRanking, planePowerRankingInPackageNumber);
    }

    void setRanking(int rankNUM, UILabel label, int maxranknumber) {


        // On a server that passes isCurrentServer and with a positive cap, ranks beyond the cap or
        // unranked show as the cap plus "+"; for example cap 100 and rank 150 give "100+".
        if (isCurrentServer() && maxranknumber > 0)
        {
            if (rankNUM > maxranknumber || rankNUM < 0)
            {
                label.fontSize = 20;
                label.text = maxranknumber + "+";
                return;
            }
        }

        // Ranks are zero-based. Font size shrinks as the number grows: 0 to 8 gets 30, up to 98
        // gets 26, up to 998 gets 22, otherwise 20; a negative rank fails the first test and gets
        // 26 from the second.
        if (rankNUM < 9 && rankNUM >= 0)
        {
            label.fontSize = 30;
        }
        else if (rankNUM < 99)
        {
            label.fontSize = 26;
        }
        else if (rankNUM < 999)
        {
            label.fontSize = 22;
        }
        else
        {
            label.fontSize = 20;
        }

        // Negative ranks and ranks of 9999 or more show "10000+"; otherwise rank 41 shows "42".
        if (rankNUM < 0 || rankNUM >= 9999)
            label.text = "10000+";
        else
            label.text = (rankNUM + 1) + "";
    }
    bool isCurrentServer() {

        // The server id is the first four digits of the role id; for example role id 100212345
        // gives 1002, which is compared with GameConfig arg1 of entry 192.
        int serverid = int.Parse(Game.Instance.ClientRoleInfo.role_id.ToString().Substring(0, 4));

        if (serverid >= int.Parse(ExlField_GameConfig.GetArg1(192)))
        {
            return true;

        }
        return false;

    }


    public void clickBuildingBtn() {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        // A positive quest id starts quest guidance; otherwise message -127003 is shown.
        int questid = Game.QuestMgr.GetBuildingRecommonedQuestId();
        if (questid > 0)
        {
            WorldUIMain.ClickGotoLand = true;
            AjustQuest.Instance.Guide(questid);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127003);
        }

    }
    public void clickTechnologyBtn() {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        findTarget(6);
    }
    public void clickShipBtn() {
        // Picks the first ship queue with no running entries, checked as BB, CC, then DD and
        // mapped to buildings 31, 32 and 33; when all three are busy it falls back to 31.
        if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BBSHIP).Count == 0)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            findTarget(31);
        }
        else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_CCSHIP).Count == 0)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            findTarget(32);
        }
        else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_DDSHIP).Count == 0)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            findTarget(33);
        }
        else
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            findTarget(31);
        }
    }
    public void clickCarrierBtn() {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        findTarget(1);
       
    }
    public void clickPlaneBtn() {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        findTarget(9);
    }

    public void test_Update_GD() { 
        clickPlaneBtn();
        
    }
    void findTarget(int bulidingID) {
        // ClickGotoLand is set and any quest fingers are hidden before moving to the building.
        WorldUIMain.ClickGotoLand = true;
        AjustQuest.Instance.CloseQuestFinger();
        AjustQuest.Instance.HideThisFinger(0);
        AjustQuest.Instance.GotoBuilding(bulidingID);
    
    
    
    }

}
