/*
 * Shows the level-up popup for a carrier. OpenHeroLevelBox stores one old/new snapshot pair in the
 * static Oldinfo and Newinfo lists. ShowHeroLevelBox opens the window only when its scene, window
 * and guide checks pass, lets InitCVLevelUpBox fill the stat increases from the pair, then removes
 * it. Closing the popup calls ShowHeroLevelBox again and tells PopupControlMgr to move on, while
 * the skill button opens the skill panel with the ids kept in curCVProduceId and curCVInfoId.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class HeroLevelUpBox : ComponentBase
{
	public UILabel HeroSkillPoint;
	public GameObject SkillEffect;
	public GameObject CVHeadObj;
	public UILabel CVTitle;
	
	public UILabel Attack;
    public UILabel Health;
    public UILabel Defend;
    public UILabel Load;
	
	public GameObject LightEffect;
	
	public GameObject BeforeBtnObj;
	public GameObject AfterBtnObj;
	
	
	static ComponentBase LevelUpObj;
	/// <summary>
	/// Static, so pending snapshots survive while no popup instance exists; entries at the same
	/// position in Oldinfo and Newinfo describe one carrier before and after.
	/// </summary>
	private static List<S2CAirCraftCarrier> Oldinfo = new List<S2CAirCraftCarrier>();
	private static List<S2CAirCraftCarrier> Newinfo = new List<S2CAirCraftCarrier>();
	/// <summary>
	/// Copied from the shown snapshot before it is removed, so the skill button still has the ids
	/// after the lists are emptied.
	/// </summary>
	private static int curCVProduceId = 0;
	private static int curCVInfoId = 0;
	
	ResourceMgr _shipResMgr;
    CreateModelHelper _modelHelper;

	private string Blue = "[CEE9FF]";
    private string Yello = "[FD9530]";

	void OnEnable()
	{
		// Subscribed here and removed in OnDisable so a disabled popup stops receiving
		// ShowWindowEffect calls; the light effect starts hidden each time the popup is enabled.
		Singleton<Game>.Instance.ShowWindowEffect +=ShowEffect;
		ShowEffect(false);
		AudioClip newmusic = Resources.Load("Musics/gnmusic/zcshengji") as AudioClip;
		BackSoundMgr.Instance.SoundRes.PlayOneShot(newmusic);
	}

	void OnDisable()
	{	
		Singleton<Game>.Instance.ShowWindowEffect -=ShowEffect;
	}

	void ShowEffect(bool ifshow)
	{
		// Only toggles when the requested state differs, and does nothing if no LightEffect is
		// wired.
		if(null != LightEffect && LightEffect.activeSelf != ifshow)
        {
            LightEffect.SetActive(ifshow);
        }
	}

	void OnDestroy()
	{
		WorldUIMain.Instance.JudgeGohomeGuideWhenACLvUPClose();
	}

	void InitCVLevelUpBox()
	{
		setShipShowModel(ExlField_CVData.GetBodyRes(Newinfo[0].infoId));
		// Each stat shows new minus old: if the new level gives 12 skill points and the old one
		// gives 10, the label reads +2.
		HeroSkillPoint.text = "+" + (ExlField_CVLevel.GetSkillPoint(Newinfo[0].level,ExlField_CVData.GetQuality(Newinfo[0].infoId))
			- ExlField_CVLevel.GetSkillPoint(Oldinfo[0].level,ExlField_CVData.GetQuality(Oldinfo[0].infoId))).ToString();
		CVTitle.text = ExlField_CVData.GetName(curCVInfoId) + Yello + ExlDataMgr.GetText(2000051) + Newinfo[0].level + "[-] ";

		Attack.text = "+" + (ExlField_CVData.GetCommandRealValue(Newinfo[0].infoId,Newinfo[0].level)
			- ExlField_CVData.GetCommandRealValue(Oldinfo[0].infoId,Oldinfo[0].level)).ToString();

		Health.text = "+" + (Game.CVMgr.GetCVHpByCvId(Newinfo[0]) - Game.CVMgr.GetCVHpByCvId(Oldinfo[0])).ToString();
        Defend.text = "+" + (ExlField_CVData.GetDefRealValue(Newinfo[0].infoId,Newinfo[0].level)
			- ExlField_CVData.GetDefRealValue(Oldinfo[0].infoId,Oldinfo[0].level)).ToString();
        Load.text = "+" + (ExlField_CVData.GetLoadRealValue(Newinfo[0].infoId,Newinfo[0].level)
			- ExlField_CVData.GetLoadRealValue(Oldinfo[0].infoId,Oldinfo[0].level)).ToString();
		if(Newinfo[0] == null)
		{
			return;
		}
		// Levels below 5 show BeforeBtnObj and levels of 5 or above show AfterBtnObj; level 4
		// shows the first, level 5 the second.
		if(Newinfo[0].level < 5)
		{
			BeforeBtnObj.SetActive(true);
			AfterBtnObj.SetActive(false);
		}
		else
		{
			BeforeBtnObj.SetActive(false);
			AfterBtnObj.SetActive(true);
		}
	}
	void setShipShowModel(string resId)
    {
		// The model helper is created once under CVHeadObj and reused; later calls only refresh it
		// with the new resource id.
		if (_modelHelper == null)
        {
            var resPerb = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
            var resObj = NGUITools.AddChild(CVHeadObj, resPerb);
            _modelHelper = resObj.GetComponent<CreateModelHelper>();
        }
        _modelHelper.CreateOrRefresh(resId);
    }

	public void ClickSkillPointBtn()
	{
		WorldUIMain.Instance.CloseWindowsBase();
		ShowEffect(false);
		// This window is closed either way; the skill panel opens only when PopupControlMgr allows
		// it.
		if(Game.PopupControlMgr.IsGoOn())
    	{
			ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillPanel");
			(window as CVSkillPanel).InitCVSkillTree(curCVProduceId,curCVInfoId);
		}
	}

	public void ClickCloseHeroBox()
	{
		WorldUIMain.Instance.CloseWindowsBase();
		ShowEffect(false);
		Singleton<Game>.Instance.IsOpenByLevelUp = false;
		// Tries to show a further queued level-up before PopupControlMgr is told to continue with
		// its next popup.
		ShowHeroLevelBox();
		if(Game.PopupControlMgr != null)
		{
			Game.PopupControlMgr.NowOpen = false;
			Game.PopupControlMgr.OverCallNext();
		}
	}
	public static void OpenHeroLevelBox(S2CAirCraftCarrier oldinfo,S2CAirCraftCarrier newinfo,bool isShowNow = true)
	{
		int buildlv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		GameDebug.Log("增加一个升级了");
		// Each call replaces any pending pair, so only the latest old/new snapshots are kept; with
		// isShowNow false the pair waits for a later ShowHeroLevelBox call.
		if(Oldinfo.Count != 0)
		{
			Oldinfo.Clear();
		}
		
		Oldinfo.Add(oldinfo);
		
		if(Newinfo.Count != 0)
		{
			Newinfo.Clear();
		}
		
		Newinfo.Add(newinfo);
		if(isShowNow)
		{
			ShowHeroLevelBox();
		}
	}
	public static void ClearACLevelUp()
	{
		if(Oldinfo.Count != 0)
		{
			Oldinfo.Clear();
		}

		if(Newinfo.Count != 0)
		{
			Newinfo.Clear();
		}
	}
	public static void ShowHeroLevelBox()
	{
		// Every guard returns early and leaves the pair queued for a later call: no city scene, no
		// UI root, an open panel or window, an active guide, or no data.
		if(!Singleton<Game>.Instance.IsCityScene) return;
		if(WorldUIMain.Instance == null) return;
		if (WorldUIMain.Instance.getPanelOpen()) return;
		if(WorldUIMain.Instance.GetWindowCount()>0) return;
		if(UIGuideMgr.gettype())return;
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.isShowMM) return;
		if(Oldinfo.Count == 0 || Newinfo.Count == 0) return;
		
		GameDebug.Log("航母升级弹窗哦！");

		Game.CVUped = true;

		curCVProduceId = Newinfo[0].produceId;
		curCVInfoId = Newinfo[0].infoId;
		
		LevelUpObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Hero/HeroLevelUpBox");
		(LevelUpObj as HeroLevelUpBox).InitCVLevelUpBox();
		
		// Removal must follow InitCVLevelUpBox, which reads Oldinfo[0] and Newinfo[0].
		Oldinfo.Remove(Oldinfo[0]);
		Newinfo.Remove(Newinfo[0]);
	}

	static bool checkOldListIsHave(S2CAirCraftCarrier info)
    {
        int produceId = info.produceId;
        // Replaces the first entry with the same produceId by info, moving it to the end of the
        // list, and reports whether one was found; checkNewListIsHave does the same for Newinfo.
        for(int i = 0;i < Oldinfo.Count;i++)
        {
            if(Oldinfo[i].produceId == produceId)
            {
                Oldinfo.Remove(Oldinfo[i]);
                Oldinfo.Add(info);
                return true;
            }
        }
        return false;
    }
    static bool checkNewListIsHave(S2CAirCraftCarrier info)
    {
        int produceId = info.produceId;
        for(int i = 0;i < Newinfo.Count;i++)
        {
            if(Newinfo[i].produceId == produceId)
            {
                Newinfo.Remove(Newinfo[i]);
                Newinfo.Add(info);
                return true;
            }
        }
        return false;
    }
}
