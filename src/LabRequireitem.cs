/*
 * Fills one row of a requirement list with an icon, a label coloured by whether the requirement is
 * met, a tick-or-cross sprite and an optional button. It also sends button clicks on to the
 * matching screen. InitRequireItem sets the row up by condition kind, and InitNotEnoughResU or
 * InitQueueTime can then switch it to a resource-shortfall or queue-time view. ClickGoTo reads the
 * state these leave behind. SpeedUp opens the queue speed-up window, condition 3 opens the item
 * window with the missing amount, and other conditions move the academy screen to the skill named
 * by ResId.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
public class LabRequireitem : MonoBehaviour {
    public UILabel nameLabel;
    public GameObject CutDownRes;
    public UILabel CutDownMyRes;
    public UILabel CutDownOldNeedRes;
    public UILabel CutDownNewNeedRes;
    public UISprite gouchaSprite;
    public GameObject getMoreBtn;
    public UITexture logo;
	public StrengthenOneSkill OneSkill;
    public UISprite Wigbg;
    Color Green = new Color(160.0f/255,1.0f,131.0f/255);
    Color Red = new Color(254.0f/255,93.0f/255,93.0f/255);
    StrengthenAcademyUI AcademyUI;
    int Condition;
    int Restype;
    int ResId;
    const string gouStr = "TY_anniu_tishil";
    const string chaStr = "TY_anniu_tishih";
    bool SpeedUp = false;
    long notEnoughDiff;
    /// <summary>
    /// Condition 3 picks the icon by Restype (1, 2 or any other value), condition 2 from the skill
    /// table, and any other condition from the building table by resID. An unmet requirement shows
    /// the button only when condition is not 1.
    /// </summary>
    public void InitRequireItem(string text, bool satisfy,int condition,int Restype = 0, int resID = 0, StrengthenAcademyUI AcademyUI = null)
    {
        CutDownRes.SetActive(false);
        this.AcademyUI = AcademyUI;
        this.ResId = resID;
        gameObject.SetActive(true);
        nameLabel.text = text;
        this.Condition = condition;
        this.Restype = Restype;
        if (condition == 3)//物资
        {
            if (Restype == 1)
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-shiyou");

            }
            else if (Restype == 2)
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-dianli");

            }
            else
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-you");

            }
        }
		else if (condition == 2) //科技
		{
			logo.mainTexture = GameAssetCache.LoadTexture(ExlField_SkillType.GetSkillIcon(resID));
		}
        else  //建筑
        {
            logo.mainTexture = GameAssetCache.LoadTexture(ExlField_Building.GetBuildingIcon(resID));
        }
        if (satisfy)
        {
            nameLabel.color = Green;
            getMoreBtn.SetActive(false);
            gouchaSprite.spriteName = gouStr;
  
        }
        else
        {
            nameLabel.color = Red;
            if(condition != 1)
            {
                SpeedUp = false;
                getMoreBtn.SetActive(true);
                getMoreBtn.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1622);
            }
            else{
                getMoreBtn.SetActive(false);
            }
            gouchaSprite.spriteName = chaStr;
        }

    }

    /// <summary>
    /// notEnoughDiff keeps newres minus mineres after newres is clamped at 0; 1200 needed with 500
    /// owned gives 700, and owning more gives a negative value. Clearing nameLabel makes ClickGoTo
    /// use this difference.
    /// </summary>
    public void InitNotEnoughResU(long mineres,int oldres,int newres)
    {
        CutDownMyRes.text = GameCoinUtil.ToQianFenHaoString(mineres) + "/";
        CutDownOldNeedRes.text = GameCoinUtil.ToQianFenHaoString(oldres);
        if(newres < 0)
            newres = 0;
        CutDownNewNeedRes.text = GameCoinUtil.ToQianFenHaoString(newres);
        notEnoughDiff = newres - mineres;
        CutDownRes.SetActive(true);
        nameLabel.text = string.Empty;
    }
    /// <summary>
    /// Switches the row to the blocked-queue view, and SpeedUp makes ClickGoTo try the speed-up
    /// window first.
    /// </summary>
    public void InitQueueTime()
    {
        logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-jinzhi");
        gouchaSprite.spriteName = chaStr;
        CutDownRes.SetActive(false);
        nameLabel.text = ExlDataMgr.GetText(1611);
        nameLabel.color = Red;
        getMoreBtn.SetActive(true);
        getMoreBtn.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1623);
        SpeedUp = true;
    }
    /// <summary>
    /// Shows the background on odd indexes only, so rows 0, 2, 4 stay plain and rows alternate.
    /// </summary>
    public void InitBg(int index)
    {
        if(index %2 == 0)
        {
            Wigbg.gameObject.SetActive(false);
        }
        else
        {
            Wigbg.gameObject.SetActive(true);
        }
    }
    public void GetMoreRes()
    {
        ClickGoTo();
    }
    /// <summary>
    /// If SpeedUp is set but the science queue has no usable entry, the click falls through to the
    /// condition branches below.
    /// </summary>
    public void ClickGoTo()
    {
        if(SpeedUp)
        {
            List<net_pb.PBQueueTimeInfo> PBTime;
            PBTime = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE);
            if(PBTime!=null&&PBTime.Count>0)
            {
                // NumSortTime picks the queue entry to speed up; the third value of its args is
                // parsed as an int for the window.
                PBQueueTimeInfo PBInfo = CityTimeInfoControl.NumSortTime(PBTime);
                if(PBInfo!=null)
                {
                    ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp", 0, 0);
                    if (componentBase == null) 
                    { 
                        return; 
                    }
                    (componentBase as QueueTimeSpeedUp).InitQueueSpeedUp(PBInfo.type,PBInfo.index,int.Parse(PBInfo.args.values[2]));
                    return;
                }
            }
           
        }
        if (Condition == 3)
        {
            ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
            if (componentBase == null) 
            { 
                return; 
            }
            ItemCommon itemCommon = componentBase as ItemCommon;

            // The label must read "owned/needed", e.g. "300/1000" gives a difference of 700; a
            // label without '/' uses the difference from the not-enough-resources values.
            string[] have = nameLabel.text.Split('/');
            double diff = have.Length > 1 ? (double.Parse(have[1]) - double.Parse(have[0])) : notEnoughDiff;
            itemCommon.ResouseDifference = (long)diff;
            // Restype 1, 2 and 3 open the stone, wood and silver item lists; any other value
            // matches no case, so the window opens without InitItemResources.
            switch (Restype)
            {
                case 1:

                    itemCommon.InitItemResources(ItemBox.ResourcesStone);
                    break;
                case 2:

                    itemCommon.InitItemResources(ItemBox.ResourcesWood);
                    break;
                case 3:

                    itemCommon.InitItemResources(ItemBox.ResourcesSilver);
                    break;
            }
        }
		else
		{
			ExlRow row = ExlDataMgr.SkillType.GetRowById(ResId);
			if(row != null)
			{
				// SkillType 1 opens the war tab, 2 the develop tab, and any other value the
				// warship tab.
				if((int)row.GetRowField (ExlField_SkillType.SkillType) == 1) 
				{
					AcademyUI.ClickWarSkill ();
				}
				else if((int)row.GetRowField (ExlField_SkillType.SkillType) == 2)
				{
					AcademyUI.ClickDevelopSkill ();
				}
				else
				{
					AcademyUI.ClickWarShipSkill();
				}
				// SkillPlace holds comma-separated values, and the second is the scroll amount;
				// for example, "3,0.25" scrolls to 0.25.
				string texPlace = row.GetRowField(ExlField_SkillType.SkillPlace).ToString();
				string[] places = texPlace.Split(',');
				float place = float.Parse(places[1]);
				AcademyUI.ChangDragAmount(place);
				AcademyUI.SetLightEffect((int)row.GetRowField (ExlField_SkillType.SkillID));
			}
            // The window is closed even when ResId has no skill row.
            WorldUIMain.Instance.CloseUIWindow(0);
		}
    }
	
}
