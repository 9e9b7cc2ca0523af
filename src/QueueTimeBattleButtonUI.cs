/*
 * Drives one button in the fleet march bar. The button shows either a fleet formation's state icon
 * and label or, through SetSpecialQueue, the shared button for marches tied to no formation.
 * InitQueueTimeBattleButtonUI picks the icon by formation state. For a formation that is out (4)
 * or rallying (5), it finds the player's own march with the same formationId and hands it to
 * SetTime. SetTime stores the march and sets IsShow, after which Update refreshes the progress
 * slider every frame; ResetBtn returns the button to its pooled state.
 */
using UnityEngine;

public class QueueTimeBattleButtonUI : MonoBehaviour {
    public UISlider BtUpdateSilder;
    public GameObject IsClickIcon;
    public UISprite SpriteIcon;
    public UILabel _FormationText;
    [HideInInspector]
    public int FormationID = -1;
    public bool IsShow = false;
    public QueueType queueType;
    [HideInInspector]
    public net_pb.S2CWarShipFormation WarShipFormation;
    [HideInInspector]
    public net_pb.PBMarchInfo timeInfo;
    /// <summary>
    /// Per-minute value for the marchType 29 countdown. It defaults to 2 and is reloaded in SetTime
    /// from the PerMinPersonalPoint field of BattleBuilding row 300. SetTime divides tempMaxCount
    /// by it, so it must not be zero.
    /// </summary>
    private int oneIntergal = 2;

    public enum QueueType
    {
        GoOut,
        Rally,
        Special
    }

    int tempCurrentCount = 0;
    int tempMaxCount = 0;
	private int leagueRssCd;
	private long leagueTargetTime;
	private long gatheringTime;  

    void Update()
    {
        if (IsShow == true)
        {
            // Only state 5 with marchType 29 uses the point countdown. Example with oneIntergal 2
            // and tempMaxCount 16: 290 s left gives ceil(290/60) = 5, so tempCurrentCount = 10 and
            // the slider shows (16 - 10) / 16 = 0.375.
            if (timeInfo.state == 5 && timeInfo.marchType == 29)
            {
                leagueRssCd = (int)((leagueTargetTime - Game.GetServerTimeMilliseconds()) / 1000);
                tempCurrentCount = Mathf.CeilToInt(leagueRssCd / 60f) * oneIntergal;
                BtUpdateSilder.value = (tempMaxCount - tempCurrentCount) / (float)tempMaxCount;
            }
            else
            {
                // All other marches show plain progress curTime / targetTime, cast to float so the
                // ratio is fractional.
                BtUpdateSilder.value = ((float)timeInfo.curTime) / ((float)timeInfo.targetTime);
            }


        }
    }

    public void InitQueueTimeBattleButtonUI(net_pb.S2CWarShipFormation warShipFormation)
    {
        WarShipFormation = warShipFormation;
        FormationID = warShipFormation.formationId;
        _FormationText.text = string.Format(ExlDataMgr.GetText(6052), warShipFormation.formationId);
        
        switch (warShipFormation.state)
        {
            case 0:                                                         //空闲
                SpriteIcon.spriteName = "DL-kongzhi";
                break;
            case 1:                                                         //待命
                SpriteIcon.spriteName = "DL-daimingzhong";
                break;
            case 2:                                                         //驻防
                SpriteIcon.spriteName = "DL-zhufang";
                break;
            case 3:                                                         //维修中
                SpriteIcon.spriteName = "DL-weixiuzhong";
                break;
            case 4:                                                         //外出
                SpriteIcon.spriteName = "DL-waichu";
                MarchChangeBtIcon(warShipFormation);
                InitGoOut(warShipFormation);
                break;
            case 5:                                                         //集结
                SpriteIcon.spriteName = "DL-jijie";
                InitRally(warShipFormation);
                break;

        }



    }

    /// <summary>
    /// For the player's own march on this formation, marchType 2 or 5 with targetRssType 7, 8 or 9
    /// selects a resource icon; otherwise the default outing icon stays. The loop never breaks, so
    /// when several marches match, the last one in dictionary order wins.
    /// </summary>
    void MarchChangeBtIcon(net_pb.S2CWarShipFormation warShipFormation) 
    {
        string spriteName = "DL-waichu";
        foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (item.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                if (warShipFormation.formationId == item.Value.formationId)
                {
                    if (item.Value.marchType == 2 ||
                        item.Value.marchType == 5)
                    {
                        if (item.Value.targetRssType == 7)
                        {
                            spriteName = "ICON-DJ-dianli";
                        }
                        else if (item.Value.targetRssType == 8)
                        {
                            spriteName = "ICON-DJ-shiyou";
                        }
                        else if (item.Value.targetRssType == 9)
                        {
                            spriteName = "ICON-DJ-you";
                        }
                    }
                }
            }
        }

        _FormationText.text = string.Format(ExlDataMgr.GetText(6052), warShipFormation.formationId);
        SpriteIcon.spriteName = spriteName;

    }

    void InitGoOut(net_pb.S2CWarShipFormation warShipFormation) 
    {
		foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
			if (item.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                if (warShipFormation.formationId == item.Value.formationId)
                {
                    // Only the first own march on this formation is used; InitRally is the same
                    // except that it passes QueueType.Rally.
                    SetTime(item.Value, QueueType.GoOut);
                    break;
                }
            }
	    }
    }

    void InitRally(net_pb.S2CWarShipFormation warShipFormation)
    {
        foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (item.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                if (warShipFormation.formationId == item.Value.formationId)
                {
                    SetTime(item.Value, QueueType.Rally);
                    break;
                }
            }
        }
    }

    public void SetSpecialQueue(net_pb.PBMarchInfo uptimeinfo)
    {
        WarShipFormation = null;
        FormationID = 0;
        SetTime(uptimeinfo, QueueType.Special);
    }

    void SetTime(net_pb.PBMarchInfo uptimeinfo, QueueType queueType)
    {
        IsShow = true;
        timeInfo = uptimeinfo;
        this.queueType = queueType;
        oneIntergal = 2;
        ExlRow row = ExlDataMgr.BattleBuilding.GetRowById(300);
        if (row != null)
        {
            oneIntergal = int.Parse(row.GetRowField(ExlField_BattleBuilding.PerMinPersonalPoint).ToString());
        }
        // scoutType is used as a time in seconds and scaled to milliseconds so it can be compared
        // with the server clock.
        gatheringTime = (long)uptimeinfo.scoutType * 1000;

        // Counts whole minutes since gatheringTime. Example: oneIntergal 2, getCount 10 and 3
        // minutes elapsed give tempMaxCount = 10 + 3 * 2 = 16. That makes leagueTargetTime =
        // gatheringTime + 16 / 2 * 60000, which is 8 minutes later. The division is integer, so an
        // odd tempMaxCount drops half a minute.
        int everySecond = Mathf.FloorToInt((int)((Game.GetServerTimeMilliseconds() - gatheringTime) / 1000) / 60);
        tempMaxCount = (int)uptimeinfo.getCount + everySecond * oneIntergal;

        leagueTargetTime = gatheringTime + tempMaxCount / oneIntergal * 60 * 1000;
    }



    /// <summary>
    /// While a Worldteleport instance exists, a click only destroys it. Otherwise OnClickButton
    /// clears every highlight first, and SetClick(true) runs after it so that this button's
    /// highlight survives.
    /// </summary>
    void OnClick()
    {
        if(Worldteleport.Instance!=null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        QueueTimeBattleUI.Instance.OnClickButton(FormationID);
        SetClick(true);
    }

    public void SetClick(bool setBool = false)
    {
        IsClickIcon.gameObject.SetActive(setBool);
    }
    public void ResetBtn()
    {
        WarShipFormation = null;
        // With IsShow false, Update no longer touches the slider, and FormationID -1 keeps the
        // pooled button from matching any click or height lookup.
        IsShow = false;
        SetClick(false);
        FormationID = -1;
    }
}
