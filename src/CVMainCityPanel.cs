/*
 * Shows one carrier aircraft's detail panel and keeps it current. `Init` caches the server record
 * and refreshes every part of the panel: the decompose button, the strengthen label, the quality
 * colours, the list and both red dots. `Start` and `OnDestroy` attach and detach handlers on
 * `Game.Instance`. Those handlers re-run `Init` or refresh the red dots, but only while the panel
 * is active. The button handlers look the carrier up again by the cached produce id and open other
 * windows with it, so `Init` must have run first.
 */
using UnityEngine;
using net_pb;


public class CVMainCityPanel : ComponentBase 
{

	public CVList CurCVlist;
	public UISprite CVPinZhiDi;
	public UIButton CVDecomposeBtn;
	public UILabel CVDecomposeLab;
    public UILabel StrengthenBtnLabel;
	public GameObject RedPoint;                           //强化按钮红点
	public UISprite LevelRedDot;
    public UISprite UpQuaRedDot;                           //升级按钮红点
	
	private FuncMgr funcMgr;
	private S2CAirCraftCarrier curCVInfo;        //当前舰载机信息
	private int curCVProduceId;   //当前舰载机的Produceid
	private int curCVInfoId;      //舰载机的infoid

	/// <summary>
	/// Filled by the first `Init` call rather than by `Start`, so it stays null until a panel has
	/// been initialised.
	/// </summary>
	private static CVMainCityPanel _instance;
	public static CVMainCityPanel Instance
	{
		get   { return _instance;   }
	}
	
	void Start () 
	{
		// These four subscriptions are removed one for one in `OnDestroy`, so the `Game` events
		// stop calling into this panel once it is destroyed.
		Game.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        Game.Instance.ItemUpdate += ItemS2CUpdate;
		Game.Instance.OnResourceUpdate += OnResourceUpdate;
        Game.Instance.onUpdateFirePowerEvent += UpdateFirePowerValue;
	}
	

	void OnDestroy()
    {
        Game.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        Game.Instance.ItemUpdate -= ItemS2CUpdate;
		Game.Instance.OnResourceUpdate -= OnResourceUpdate;
        Game.Instance.onUpdateFirePowerEvent -= UpdateFirePowerValue;
    }

	//初始化界面信息
    public void Init(S2CAirCraftCarrier cvInfo)
	{	
		// Only the first panel to initialise becomes the instance; later `Init` calls on other
		// panels leave it unchanged.
		if (_instance == null) 
		{
			_instance = this;
		}
		// A null record returns early and keeps whatever the panel showed before.
		if(cvInfo == null)
		{
			return;
		}
		curCVInfo = cvInfo;
		curCVProduceId = cvInfo.produceId;
		curCVInfoId = cvInfo.infoId;
		// The decompose button is decided before the config row check below, so it still refreshes
		// when `CVData` has no row for this info id.
		JudgeIfShowDecomposeBtn(curCVInfoId);

        StrengthenBtnLabel.text = ExlDataMgr.GetText(5011) + cvInfo.skillPoint;
        // The red point follows the skill points, for example 0 hides it and 3 shows it.
        RedPoint.SetActive(cvInfo.skillPoint > 0);
		ExlRow row = ExlDataMgr.CVData.GetRowById(cvInfo.infoId);
		// With no config row, the quality colours, the list and the red dots keep their previous
		// state.
		if(row == null)
		{
			return;
		}
		SetLv(cvInfo.colorQuality);
		CurCVlist.Init(cvInfo,-1,2);
        JudgeLevelRedDot();
		DisplayUpQualityRedDot(cvInfo);
    }

    public void UpdateFirePowerValue(S2CAirCraftCarrier info)
    {
        // The argument is ignored and the cached `curCVInfo` is passed on instead.
        if (CurCVlist != null && curCVInfo != null)
        {
            CurCVlist.UpdateFirePowerValue(curCVInfo);
        }
    }
	
	//S2C回调接口
	private void UpdateCV(S2CAirCraftCarrier info)
	{
		// Updates that arrive while the panel is hidden are dropped, not queued, so the next
		// `Init` is what brings the panel back up to date.
		if (!gameObject.activeInHierarchy)
			return;
		// The loading indicator closes on any carrier update while the panel is active, even when
		// the update is for another carrier.
		LittleLoading.Close();
		//如果是点击面板的产品
		if(info.produceId == curCVProduceId)
		{
            Init(info);
        }
    }
	
	/// <summary>
	/// Quality 1 to 6 each set a background tint plus the pin and base colours on `CVSortSpColor`;
	/// any other value leaves the previous colours in place. Quality 6 uses one colour for all
	/// three.
	/// </summary>
	private void SetLv(int lv)
	{
		if(lv == 1)
		{
            CVPinZhiDi.color = new Color(186 / 255f, 186 / 255f, 186 / 255f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(Color.white);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(1f, 1f, 1f, 174 / 255f));
		} 
		else if(lv == 2)
		{
            CVPinZhiDi.color = new Color(44 / 255f, 77 / 255f, 32 / 255f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(109 / 255f, 246 / 255f, 60 / 255f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(99 / 255f, 219 / 255f, 52 / 255f));
		}
		else if(lv == 3)
		{
            CVPinZhiDi.color = new Color(38 / 255f, 68 / 255f, 96 / 255f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(105 / 255f, 200 / 255f, 246 / 255f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(15 / 255f, 146 / 255f, 1f));
		}
		else if(lv == 4)
		{
            CVPinZhiDi.color = new Color(95 / 255f, 53 / 255f, 94 / 255f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(243 / 255f, 105 / 255f, 246 / 255f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(1f, 68 / 255f, 250 / 255f));
        }
		else if(lv == 5)
		{
            CVPinZhiDi.color = new Color(144 / 255f, 51 / 255f, 0);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(1f, 142 / 255f, 0 / 255f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(214 / 255f, 66 / 255f, 0 / 255f));
		}
		else if(lv == 6)
		{
            Color temp = new Color(1, 24 / 255f, 24 / 255f);
            CVPinZhiDi.color = temp;
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(temp);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(temp);
		}
	}
	
	public void ShowDes()
	{
		// Without a cached record no description window opens.
		if(curCVInfo == null)
		{
			return;
		}
        CVDesPanel cvDesObj = (CVDesPanel)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesPanel", -500);
        cvDesObj.Init(curCVInfo, false);
    }
	

	
	public void OnClickCloseBtn()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
	
	//洗髓
	public void OnClickStrengthBtn()
	{
		// Both the produce id and the info id go to the skill tree, and the result is cast, so the
		// prefab's component must be a `CVSkillPanel`.
		ComponentBase CVSkillObj =  WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillPanel", 0);
				((CVSkillPanel)CVSkillObj).InitCVSkillTree(curCVProduceId,curCVInfoId);

	}
	
	//升级
	public void OnClickUpgrade()
	{

        // The upgrade window is given a fresh record from `CVMgr` rather than the cached
        // `curCVInfo`, along with the item kind as an int.
        ItemBox CvUpgradeItemKind = ItemBox.HeroExp;
        ComponentBase CVUpgradeObj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/CVUpgradePanel", 0, 0);
        if (CVUpgradeObj == null)
        {
            return;
        }
        ((CVUpgradePanel)CVUpgradeObj).Init(Game.CVMgr.GetCVInfoByProduceId(curCVProduceId), (int)CvUpgradeItemKind);
		

	}
	
	private void JudgeLevelRedDot()
	{
        if (LevelRedDot == null)
            return;
        // The level red dot is shown exactly when the inventory holds any item with box id 31.
        if (Game.ItemsMgr.ContainsItemByBoxId(31))
            LevelRedDot.gameObject.SetActive(true);
        else
            LevelRedDot.gameObject.SetActive(false);
    }
	
	//背包物品S2C
	private void ItemS2CUpdate(int itemId)
	{
		if (!gameObject.activeInHierarchy)
			return;
		JudgeLevelRedDot();
		DisplayUpQualityRedDot(Game.CVMgr.GetCVInfoByProduceId(curCVProduceId));
	}
	
	//升级品阶
	public void OnClickUpQua()
	{
		// The checks run in order: already at max quality gives a message; otherwise a `CVBase`
		// building level below the configured threshold gives a message carrying that threshold;
		// only then does the window open.
		S2CAirCraftCarrier cvinfo = Game.CVMgr.GetCVInfoByProduceId(curCVProduceId);
		//判断是否为最高品阶
		if(Game.CVMgr.JudgeQualityMaxLevel(cvinfo.infoId,cvinfo.colorQuality))
		{
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127049, false);
			return;
		}
		
		// `int.Parse` throws if the config argument is not an integer.
		int level = int.Parse(ExlField_GameConfig.GetArg1(154));
		if(Game.CityMgr.BuildLevel(BuildingType.CVBase) < level)
		{
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127048, false,level);
			return;
		}
		
		ComponentBase CVBaseClassUIObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVBaseClassUIPrefab", 0);
        CVBaseClassUIObj.InitUI(new object[] { Game.CVMgr.GetCVInfoByProduceId(curCVProduceId) });
	}

	//如果能够升级品阶，需要弹出红点
	private void DisplayUpQualityRedDot(S2CAirCraftCarrier info)
	{
		if(UpQuaRedDot == null)
		{
			return;
		}
		if(Game.CVMgr.JudgeCanUpQua(info))
		{
			// `SetActive` is only called when the visible state actually changes.
			if(!UpQuaRedDot.gameObject.activeSelf)
			{
				UpQuaRedDot.gameObject.SetActive(true);
			}
		}
		else
		{
			if(UpQuaRedDot.gameObject.activeSelf)
			{
				UpQuaRedDot.gameObject.SetActive(false);
			}
		}
	}	
	
	private void OnResourceUpdate(int type)
	{
		if (!gameObject.activeInHierarchy)
			return;
		// Only resource type 1 can change whether quality can be raised, so other types are
		// ignored.
		if(type != 1)
		{
			return;
		}
		DisplayUpQualityRedDot(Game.CVMgr.GetCVInfoByProduceId(curCVProduceId));
	}
	
	//回购或分解的UI上，需判断哪些可以拆解，哪些不能
	private void JudgeIfShowDecomposeBtn(int cvid)
	{
		// While `GetOpening` reports true, the call is queued through `funcMgr` under its own name
		// and argument instead of running now.
		if(GetOpening())
		{
			funcMgr.Add(funcMgr.GetFuncInfo("JudgeIfShowDecomposeBtn", cvid, GetOpening, false), false);	
			return;
		}
		S2CAirCraftCarrier cvinfo = Game.CVMgr.GetCVInfoByProduceId(curCVProduceId);
		// The button is shown in both branches. It is disabled with grey text 2000818 when the
		// carrier is missing, its info id is not decomposable, or the function check refuses;
		// otherwise it is enabled with white text 2000714.
		if(cvinfo == null || (cvinfo != null && !ExlField_CVData.JudgeIfDecompose(cvinfo.infoId)) || !Game.FunctionMgr.JudgeIfCanDecomposeAC())
		{	
			CVDecomposeBtn.gameObject.SetActive(true);
			CVDecomposeLab.text = ExlDataMgr.GetText(2000818);
			CVDecomposeBtn.isEnabled = false;
			CVDecomposeLab.color = new Color(142/255f,142/255f,142/255f);
		}
		else
		{
			CVDecomposeBtn.gameObject.SetActive(true);
			CVDecomposeLab.text = ExlDataMgr.GetText(2000714);
			CVDecomposeBtn.isEnabled = true;
			CVDecomposeLab.color = new Color(1f,1f,1f);
		}
	}
	
	//分解
	public void OnClickDecompose()
	{
		if(GetOpening())
		{
			funcMgr.Add(funcMgr.GetFuncInfo("OnClickDecompose", null, GetOpening, false), false);	
			return;
		}
		//判断是否是最后一艘战船
		if(Game.DockMgr.WarShipFormation.Count == 1)
		{
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127116, false);
			return;
		}
		S2CAirCraftCarrier cvinfo = Game.CVMgr.GetCVInfoByProduceId(curCVProduceId);
		// Decomposing requires state 1 and a formation other than the alert formation; any other
		// state is rejected with the same message.
		if(cvinfo.state != 1 || 
		   (cvinfo.state == 1 && cvinfo.formationId == Game.DockMgr.AlertFormationID))
		{
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127113, false);
			return;
		}
		
		ComponentBase cVDecomposeObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDecomposeUI", 0);
        CVDecomposeUI cVDecomposeScript = (CVDecomposeUI)cVDecomposeObj;
        cVDecomposeScript.InitCVDecomposeUI(cvinfo, true);
	}

	/// <summary>
	/// `GetOpening` returns this flag, and `JudgeIfShowDecomposeBtn` and `OnClickDecompose` check
	/// it before doing anything.
	/// </summary>
	bool isOpening = false;
	public bool GetOpening()
	{
		return isOpening;
	}
}
