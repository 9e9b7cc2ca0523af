/*
 * Shows a detail panel for one carrier record (S2CAirCraftCarrier): its name, captain,
 * description, head icon, experience and six attributes. Each attribute is drawn as a label plus a
 * slider filled to a fraction of the row's maximum from CVData. Init reads the record and table
 * rows, clears all attribute state and computes the base fractions, then adds quality boosts and
 * equipment bonuses as separate bonus fractions and raw bonus labels. Update animates the sliders
 * toward their targets and, once all six arrive, applies the bonus fractions. A toggle switches
 * between sliders, a radar diagram and a profile sub-panel, and the level and quality selectors
 * rebuild the panel for a previewed copy of the record.
 */
using System;
using UnityEngine;
using net_pb;
using System.Collections.Generic;
public class CVDesOtherPanel : ComponentBase
{
	public UITexture CVDesHeadIcon;
	public UILabel CVDesNameLabel;
	public UILabel CVDesLabel;
	public UILabel CVLvLabel;
	public CVBaseAttributeMgrUI BaseAttributeMgrUI;
	public UILabel CVDesExpLabel;
	//属性--生命
	public UILabel HealthAttLab;
	public UISlider HealthSlider;
	public UILabel HealthAddAttLab;
	//属性--防护
	public UILabel DefValueLabel;
	public UISlider DefSlider;
	public UILabel DefAddValueLabel;
	//属性--速度
	public UILabel SpeedValueLabel;
	public UISlider SpeedSlider;
	public UILabel SpeedAddValueLabel;
	//属性--指挥
	public UILabel ZhiHuiLiValueLab;
	public UISlider ZhiHuiLiSlider;
	public UILabel ZhiHuiLiAddValueLab;
	//属性--载重
	public UILabel LoadValueLabel;
	public UISlider LoadSlider;
	public UILabel LoadAddValueLabel;
	//属性--采集
	public UILabel GatherValueLabel;
	public UISlider GatherSlider;
	public UILabel GatherAddValueLabel;
	
	public GameObject AttrSliderObj;    //属性滑动条
	public AttrDiagramMgr DiagramMgr;   //雷达图
	public UILabel CheckDexLabel;       //查看信息label
	public CVDesProfilePanel CVDesProfile;  //简介面板
	public GameObject CVDesProfileObj;  //简介面板物体
	public AirAddAndSubSlider AirSlider; //飞机等级选择滑动栏物体
	public AirSelectQuality AirSelectQual;   //飞机阶级选择物体
	public UILabel DecomposeLabel;  //分解按钮的文本
	public UIButton DecomposeButton;    //分解按钮

	/// <summary>
	/// Last infoId the radar diagram was built for; -1 means none yet, so the first setDiagram call
	/// always builds it.
	/// </summary>
	private int _tempCvInfoId = -1;
	private int curCVProduceId;
	private int curCVInfoId;
	private int curCVQuality;
	
	/// <summary>
	/// For each attribute, *Value is the slider target as a fraction of the max, *AddValue the
	/// accumulated bonus fraction, *_Max the table maximum used as divisor, and *Value_add the raw
	/// bonus sum shown in the add label.
	/// </summary>
	private float HealthValue;
	private float HealthAddValue;
	private int Health_Max;
	private float HealthValue_add;
	
	private float DefValue;
	private float DefAddValue;
	private int Def_Max;
	private float DefValue_add;
	
	private float SpeedValue;
	private float SpeedAddValue;
	private int Speed_Max;
	private float SpeedValue_add;
	
	private float ZhiHuiValue;
	private float ZhiHuiAddValue;
	private int ZhiHui_Max;
	private float ZhiHuiValue_add;
	
	private float LoadValue;
	private float LoadAddValue;
	private int Load_Max;
	private float LoadValue_add;
	
	private float GatherValue;
	private float GatherAddValue;
	private int Gather_Max;
	private float GatherValue_add;

	/// <summary>
	/// True while the slider view is shown or being switched to; OnClickDiagramOrSlider flips it,
	/// and RefreshPlaneAttribute passes its negation to Init as isBuyShow.
	/// </summary>
	private bool isClickSlider = true;
	
	private ExlRow curCVLine;
	private int curCVLv;
	private long curCVExp;
	private S2CAirCraftCarrier curCVInfo;
	//是否显示购买的信息
	private bool curIsBuyShow;
	private string _CurrCVDesHeadIcon;

	//显示属性图片时候用到
	private bool flag1 = false;
	private bool flag2 = false;
	private bool flag3 = false;
	private bool flag4 = false;
	private bool flag5 = false;
	private bool flag6 = false;
	/// <summary>
	/// Gates the slider animation in Update; Init sets it only outside buy mode, and Update clears
	/// it once flag1 through flag6, one per slider, are all true.
	/// </summary>
	private bool isChange = false;

	//飞机阶级界面中选择的等级和阶级
	private int tempPlaneLeve;
	private int tempPlaneQual;

	/// <summary>
	/// All slider targets and maxima come from here, so Update has nothing to animate before it
	/// runs. Order matters: SetCVNullData zeroes the bonus accumulators so a repeated Init does not
	/// stack them, and SetCVAttribute sets the *_Max divisors before SetAddProfileValue and
	/// SetCVEquipmentAttribute divide by them in AddValueByAttId. With isBuyShow the panel starts
	/// on the radar diagram with no animation; otherwise the sliders show and animate at once.
	/// </summary>
	public void Init(S2CAirCraftCarrier cvInfo, bool isBuyShow = false)
	{
		curCVProduceId = cvInfo.produceId;
		curIsBuyShow = isBuyShow;
		curCVInfo = cvInfo;
		curCVInfoId = cvInfo.infoId;
		curCVLine = ExlDataMgr.CVData.GetRowById(cvInfo.infoId);
		curCVLv = cvInfo.level;
		curCVExp = cvInfo.exp;
		// curCVQuality comes from the table's CVQuality_New column, not the record's colorQuality,
		// and is used only for the experience cap in SetDesPanel.
		curCVQuality = (int)curCVLine.GetRowField(ExlField_CVData.CVQuality_New);
		SetCVNullData();
		//不显示CVDesProfileObj
		if(CVDesProfileObj != null)
		{
			CVDesProfileObj.gameObject.SetActive(false);
		}
		if(isBuyShow)
		{
			//设置标志为购买的时候点击不生效
			isClickSlider = false;
			//显示属性图
			setDiagram();
			setAttrDiagramOrSlider(false);
			if(CheckDexLabel!= null)
			{
				CheckDexLabel.text = ExlDataMgr.GetText(2001100);
			}
		}
		else
		{
			isClickSlider = true;
			if(CheckDexLabel!= null)
			{
				CheckDexLabel.text = ExlDataMgr.GetText(2000580);
			}
			setAttrDiagramOrSlider(true);
		}
		//设置并刷新阶级选择
		InitialChangeQualNode( curCVInfo.colorQuality, curCVInfo.level);
		SetCVAttribute();
		SetAddProfileValue();
		SetCVEquipmentAttribute();
		// 设置基本属性
		SetDesPanel();
		//设置分解按键的状态
		SetDecomposeBtnState();
		// Set last so Update only starts animating after every target and bonus fraction above is
		// in place.
		if(isBuyShow)
		{
			isChange = false;
		}
		else
		{
			isChange = true;
		}
	}

	//设置分解按钮的状态
	void SetDecomposeBtnState()
    {
		//不满足分解条件
		if(curCVInfo == null || (curCVInfo != null && ExlField_CVData.JudgeIfDecompose(curCVInfo.infoId) == false) || Game.FunctionMgr.JudgeIfCanDecomposeAC() == false)
        {
			DecomposeButton.gameObject.SetActive(true);
			DecomposeLabel.text = ExlDataMgr.GetText(2000818);
			DecomposeButton.isEnabled = false;
			DecomposeLabel.color = new Color(142f/255f,142f/255f,142f/255f);
        }
        else    //满足分解条件
        {
			DecomposeButton.gameObject.SetActive(true);
			DecomposeLabel.text = ExlDataMgr.GetText(2001155);
			DecomposeButton.isEnabled = true;
			DecomposeLabel.color = new Color(255f/255f,255f/255f,255f/255f);
        }
    }
	
	/// <summary>
	/// 计算CV的属性
	/// </summary>
	private void SetCVAttribute()
	{
		if(CVLvLabel != null)
		{
			CVLvLabel.text = curCVLv.ToString();
		}
		//基础生命数据
		int healthAtt = Game.CVMgr.GetCVBaseHpByCvId(curCVInfo);
		ExlRow quRow = ExlField_CVQualityNew.GetQualityRow(curCVInfo.infoId, curCVInfo.colorQuality);
        Health_Max = int.Parse(curCVLine.GetRowField(ExlField_CVData.CV_HP_Z).ToString());
        HealthAttLab.text = HealthAttLab.text = GameCoinUtil.ToQianFenHaoString(healthAtt);

        //计算生命需要的指数系数
        float coe = float.Parse(ExlField_GameConfig.GetArg1(83));
		//计算出滑块实际需要的值
		HealthValue = ((Mathf.Pow(healthAtt, coe)) * 1f) / ((Mathf.Pow(Health_Max, coe)) * 1f);
		//取出防护数值
		int Defval = ExlField_CVData.GetDefRealValue(curCVInfo.infoId,curCVInfo.level);

		if(quRow != null)
		{
			//获取品阶之后防护的数据
			Defval += (int)quRow.GetRowField(ExlField_CVQualityNew.CVDef_Z);
		}
		
		DefValueLabel.text = DefValueLabel.text = GameCoinUtil.ToQianFenHaoString(Defval);
		
		Def_Max = (int)curCVLine.GetRowField(ExlField_CVData.CVDef_Z);
		DefValue = (Defval * 1f) / (Def_Max * 1f);
		//取出速度数值
		int Speedvalue = ExlField_CVData.GetSpeedRealValue(curCVInfo.infoId,curCVInfo.level);
		if(quRow != null)
		{
			Speedvalue += (int)quRow.GetRowField(ExlField_CVQualityNew.Speed_Z);
		}
		// Speed, load and gather labels append a unit text after the number; the slider target
		// still uses the bare number.
		SpeedValueLabel.text = SpeedValueLabel.text = GameCoinUtil.ToQianFenHaoString(Speedvalue) +" "+ ExlDataMgr.GetText(4901);
		Speed_Max = (int)curCVLine.GetRowField(ExlField_CVData.Speed_Z);
		SpeedValue = (Speedvalue * 1f) / (Speed_Max * 1f);
		//取出指挥力数值
		int Commandvalue = ExlField_CVData.GetCommandRealValue(curCVInfo.infoId,curCVInfo.level);
		if(quRow != null)
		{
			Commandvalue += (int)quRow.GetRowField(ExlField_CVQualityNew.Command_Z);
		}
		ZhiHuiLiValueLab.text = ZhiHuiLiValueLab.text = GameCoinUtil.ToQianFenHaoString(Commandvalue);
		ZhiHui_Max = (int)curCVLine.GetRowField(ExlField_CVData.Command_Z);
		ZhiHuiValue = (Commandvalue * 1f) / (ZhiHui_Max * 1f);
		//取出载重数值
		int Loadvalue = ExlField_CVData.GetLoadRealValue(curCVInfo.infoId,curCVInfo.level);
		if(quRow != null)
		{
			Loadvalue += (int)quRow.GetRowField(ExlField_CVQualityNew.Cargo_Z);
		}
		LoadValueLabel.text = LoadValueLabel.text = GameCoinUtil.ToQianFenHaoString(Loadvalue) +" "+ ExlDataMgr.GetText(4900);
		Load_Max = (int)curCVLine.GetRowField(ExlField_CVData.Cargo_Z);
		LoadValue = (Loadvalue * 1f) / (Load_Max * 1f);
		//取出采集数值
		int Gathervalue = ExlField_CVData.GetGatherRealValue(curCVInfo.infoId,curCVInfo.level);
		if(quRow != null)
		{
			Gathervalue += (int)quRow.GetRowField(ExlField_CVQualityNew.Gather_Z);
		}
		GatherValueLabel.text = GatherValueLabel.text = GameCoinUtil.ToQianFenHaoString(Gathervalue) +" "+ ExlDataMgr.GetText(4904);
		Gather_Max = (int)curCVLine.GetRowField(ExlField_CVData.Gather_Z);
		GatherValue = (Gathervalue * 1f) / (Gather_Max * 1f);
	}
	
	/// <summary>
	/// Fills the head icon, the name and captain line, the description, the special attributes and
	/// the experience line from curCVLine; nothing happens if that row is null.
	/// </summary>
	private void SetDesPanel()
	{
		if(curCVLine != null)
		{
			_CurrCVDesHeadIcon = curCVLine.GetRowField(ExlField_CVData.HeadRes).ToString();
			// The texture may not be ready yet; DownLoadAssetCallback loads it again when the
			// download reports in.
			CVDesHeadIcon.mainTexture = GameAssetCache.LoadTexture(_CurrCVDesHeadIcon, true, true, true, true, true, null, DownLoadAssetCallback);
			
			CVDesNameLabel.text = string.Format("{0}{1}{2}{3}{4}",ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVName).ToString()),"-"
				,ExlDataMgr.GetText(5018)," ",ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CaptainName).ToString()));
			CVDesLabel.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVDescription).ToString());
			if( BaseAttributeMgrUI != null)
			{
				// This clamp writes into curCVInfo itself, so the record or preview copy keeps
				// quality 1 afterwards; SetCVAttribute and SetAddProfileValue run before this in
				// Init and see the value as it was.
				if(curCVInfo.colorQuality < 1)
				{
					//品阶最低为1级
					curCVInfo.colorQuality = 1;
				}
				ExlRow tempQualityRow = ExlField_CVQualityNew.GetQualityRow(curCVInfo.infoId, curCVInfo.colorQuality);
				// The same quality row is passed as both row arguments of InitSpecialAttribute.
				BaseAttributeMgrUI.InitSpecialAttribute(curCVInfo,tempQualityRow,tempQualityRow);
			}
			
			// Experience is shown as current/cap, where the cap comes from CVLevel for the table
			// quality and the current level, both with thousands separators.
			long a = ExlField_CVLevel.GetMaxExpByLv(curCVQuality, curCVLv);
			CVDesExpLabel.text = GameCoinUtil.ToQianFenHaoString(curCVExp)+"/"+GameCoinUtil.ToQianFenHaoString(a);
		}
	}
	
	/// <summary>
	/// Acts only when the finished asset is the icon currently wanted (case-insensitive match), so
	/// a download for an icon from an earlier Init does not replace the current one; it passes
	/// itself again as the callback.
	/// </summary>
	void DownLoadAssetCallback(string assetName)
	{
		if (!string.IsNullOrEmpty(_CurrCVDesHeadIcon) && _CurrCVDesHeadIcon.ToLower() == assetName.ToLower())
		{
			CVDesHeadIcon.mainTexture = GameAssetCache.LoadTexture(_CurrCVDesHeadIcon, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	
	/// <summary>
	/// 计算品阶属性加成
	/// </summary>
	private void SetAddProfileValue()
	{
        ExlRow tempQualityRow = ExlField_CVQualityNew.GetQualityRow(curCVInfo.infoId, curCVInfo.colorQuality);
        if (tempQualityRow == null)
		{
			return;
		}
		int id1 = (int)tempQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);
		int att1_valuetype = 0;
		if(id1>0)
		{
			//不等于0，有值
			ExlRow tempRow = ExlDataMgr.RoleBoosts.GetRowById(id1);
			int att1_Id = 0;
			int att1_BattleType = 0;
			if(tempRow != null)
			{
				att1_Id = (int)tempRow.GetRowField(ExlField_RoleBoosts.AttributeID);
				att1_BattleType = (int)tempRow.GetRowField(ExlField_RoleBoosts.BattleType);
				att1_valuetype = (int)tempRow.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			if(att1_BattleType == 4 || att1_BattleType == 6)
			{
				int att1_Value = (int)tempQualityRow.GetRowField(ExlField_CVQualityNew.Num_1);
				if(att1_valuetype != 1)
				{
					AddValueByAttId(att1_Id,att1_Value);
				}
			}
		}
		
		int id2 = (int)tempQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);
		int att2_valuetype = 0;
		if(id2 > 0)
		{
			ExlRow tempRow = ExlDataMgr.RoleBoosts.GetRowById(id2);
			//不等于0，有值
			int att2_Id = 0;
			int att2_BattleType = 0;
			if(tempRow != null)
			{
				att2_Id = (int)tempRow.GetRowField(ExlField_RoleBoosts.AttributeID);
				att2_BattleType = (int)tempRow.GetRowField(ExlField_RoleBoosts.BattleType);
				att2_valuetype = (int)tempRow.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			if(att2_BattleType == 4 || att2_BattleType == 6)
			{
				int att2_Value = (int)tempQualityRow.GetRowField(ExlField_CVQualityNew.Num_2);
				if(att2_valuetype != 1)
				{
					AddValueByAttId(att2_Id,att2_Value);
				}
			}
		}
		
		int id3 = (int)tempQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);
		int att3_valuetype = 0;

		// If this lookup returns null, battle type stays 0 and the third slot adds nothing.
		ExlRow tempRow3 = ExlDataMgr.RoleBoosts.GetRowById(id3);
		int att3_Id = 0;
		int att3_BattleType = 0;
		if(tempRow3 != null)
		{
			att3_Id = (int)tempRow3.GetRowField(ExlField_RoleBoosts.AttributeID);
			att3_BattleType = (int)tempRow3.GetRowField(ExlField_RoleBoosts.BattleType);
			att3_valuetype = (int)tempRow3.GetRowField(ExlField_RoleBoosts.ValueType);
		}
		if(att3_BattleType == 4 || att3_BattleType == 6)
		{
			int att3_Value = (int)tempQualityRow.GetRowField(ExlField_CVQualityNew.Num_3);
			if(att3_valuetype != 1)
			{
				AddValueByAttId(att3_Id,att3_Value);
			}
		}
	}

	/// <summary>
	/// Adds the equipment bonus of this carrier instance, keyed by produceId rather than infoId,
	/// for each of the six attribute ids that AddValueByAttId handles.
	/// </summary>
	private void SetCVEquipmentAttribute()
	{
		AddValueByAttId(2,Game.CVMgr.GetCVEquipAddByAttriID(curCVProduceId,2));
		AddValueByAttId(3,Game.CVMgr.GetCVEquipAddByAttriID(curCVProduceId,3));
		AddValueByAttId(4,Game.CVMgr.GetCVEquipAddByAttriID(curCVProduceId,4));
		AddValueByAttId(5,Game.CVMgr.GetCVEquipAddByAttriID(curCVProduceId,5));
		AddValueByAttId(11,Game.CVMgr.GetCVEquipAddByAttriID(curCVProduceId,11));
		AddValueByAttId(12,Game.CVMgr.GetCVEquipAddByAttriID(curCVProduceId,12));
	}

	/// <summary>
	/// Maps attribute ids to stats: 2 defence, 3 health, 4 speed, 5 load, 11 command, 12 gather;
	/// any other id is ignored. Each call adds to both the bonus fraction (val/max) and the raw
	/// sum, so quality and equipment bonuses stack: defence bonuses of 30 and 20 with Def_Max 1000
	/// give DefAddValue 0.05 and the label "+ 50". A raw sum of zero or less clears the label, but
	/// the fraction is still kept.
	/// </summary>
	private void AddValueByAttId(int attributeId, int val)
	{
		switch(attributeId)
		{
			case 2:
				DefAddValue += (val*1f)/(Def_Max*1f);
				DefValue_add += val;
				if (DefValue_add > 0f)
				{
					DefAddValueLabel.text = "+ " + DefValue_add;
				}
				else
				{
					DefAddValueLabel.text = string.Empty;
				}
				break;
			case 3:
				// Health's bonus fraction is linear in val, while its base target uses the power
				// curve from SetCVAttribute.
				HealthAddValue += ((val*1f)/(Health_Max*1f));
				HealthValue_add += val;
				if (HealthValue_add > 0f)
				{
					HealthAddAttLab.text = "+ " + HealthValue_add;
				}
				else
				{
					HealthAddAttLab.text = string.Empty;
				}
				break ;
			case 4:
				SpeedAddValue += (val*1f)/(Speed_Max*1f);
				SpeedValue_add += val;
				if (SpeedValue_add > 0f)
				{
					SpeedAddValueLabel.text = "+ " + SpeedValue_add;
				}
				else
				{
					SpeedAddValueLabel.text = string.Empty;
				}
				break ;
			case 5:
				LoadAddValue += (val*1f)/(Load_Max*1f);
				LoadValue_add += val;
				if (LoadValue_add > 0f)
				{
					LoadAddValueLabel.text = "+ " + LoadValue_add;
				}
				else
				{
					LoadAddValueLabel.text = string.Empty;
				}
				break ;
			case 11:
				ZhiHuiAddValue += (val*1f)/(ZhiHui_Max*1f);
				ZhiHuiValue_add += val;
				if(ZhiHuiValue_add > 0f)
				{
					ZhiHuiLiAddValueLab.text = "+ " + ZhiHuiValue_add;
				}
				else
				{
					ZhiHuiLiAddValueLab.text = string.Empty;
				}
				break;
			case 12:
				GatherAddValue += (val*1f)/(Gather_Max*1f);
				GatherValue_add += val;
				if(GatherValue_add > 0f)
				{
					GatherAddValueLabel.text = "+ " + GatherValue_add;
				}
				else
				{
					GatherAddValueLabel.text = string.Empty;
				}
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// 清空属性显示
	/// </summary>
	private void SetCVNullData()
	{
		flag1 = false;
		flag2 = false;
		flag3 = false;
		flag4 = false;
		flag5 = false;
		flag6 = false;
		DefAddValue = 0f;
		HealthAddValue =0f;
        SpeedAddValue = 0f;
        LoadAddValue = 0f;
        ZhiHuiAddValue = 0f;
        GatherAddValue = 0f;

		DefValue_add = 0f;
		HealthValue_add = 0f;
		SpeedValue_add = 0f;
		LoadValue_add = 0f;
		ZhiHuiValue_add = 0f;
		GatherValue_add = 0f;

        DefAddValueLabel.text = string.Empty;
        HealthAddAttLab.text = string.Empty;
        SpeedAddValueLabel.text = string.Empty;
        LoadAddValueLabel.text = string.Empty;
        ZhiHuiLiAddValueLab.text = string.Empty;
        GatherAddValueLabel.text = string.Empty;
        
        HealthAttLab.text = string.Empty;
        HealthSlider.value = 0f;
        HealthAddAttLab.text = string.Empty;
        
        DefValueLabel.text = string.Empty;
        DefSlider.value = 0f;
        DefAddValueLabel.text = string.Empty;
        
        SpeedValueLabel.text = string.Empty;
        SpeedSlider.value = 0f;
        SpeedAddValueLabel.text = string.Empty;
        
        ZhiHuiLiValueLab.text = string.Empty;
        ZhiHuiLiSlider.value = 0f;
        ZhiHuiLiAddValueLab.text = string.Empty;
        
        LoadValueLabel.text = string.Empty;
        LoadSlider.value = 0f;
        LoadAddValueLabel.text = string.Empty;
        
        GatherValueLabel.text = string.Empty;
        GatherSlider.value = 0f;
        GatherAddValueLabel.text = string.Empty;
	}
	
	// 设置雷达图
	private void setDiagram()
	{
		if(CheckDexLabel!= null)
		{
			CheckDexLabel.text = ExlDataMgr.GetText(2000579);
		}
		if (DiagramMgr != null && _tempCvInfoId != curCVInfoId)
		{
			DiagramMgr.Init(6, 96);
			DiagramMgr.SetDiagram(1, curCVInfoId);
			_tempCvInfoId = curCVInfoId;
		}
	}
	
	/// <summary>
	/// true shows the slider group and hides the diagram; false does the reverse. Either object may
	/// be unassigned.
	/// </summary>
	private void setAttrDiagramOrSlider(bool isactive)
	{
		if(AttrSliderObj != null)
		{
			AttrSliderObj.SetActive(isactive);
		}
		if(DiagramMgr != null)
		{
			DiagramMgr.gameObject.SetActive(!isactive);
		}
	}
	
	/// <summary>
	/// On each frame while isChange is set, every slider moves 0.1 toward its target and snaps onto
	/// the target once it reaches or passes it, setting that slider's flag. From 0 toward 0.25 it
	/// goes 0.1, 0.2, then 0.3, which snaps to 0.25 on the third frame. A slider already on target
	/// takes the else branch, drops 0.1 and snaps straight back, so it still flags in one frame.
	/// </summary>
	void Update()
	{
		if (isChange)
		{
			// 展示属性好看的动画
			if (HealthSlider.value < HealthValue)
			{
				HealthSlider.value += 0.1f;
				if (HealthSlider.value >= HealthValue)
				{
					HealthSlider.value = HealthValue;
					flag1 = true;
				}
			}
			else
			{
				HealthSlider.value -= 0.1f;
				if (HealthSlider.value <= HealthValue)
				{
					HealthSlider.value = HealthValue;
					flag1 = true;
				}
			}
			
			if (DefSlider.value < DefValue)
			{
				DefSlider.value += 0.1f;
				if (DefSlider.value >= DefValue)
				{
					DefSlider.value = DefValue;
					flag2 = true;
				}
			}
			else
			{
				DefSlider.value -= 0.1f;
				if (DefSlider.value <= DefValue)
				{
					DefSlider.value = DefValue;
					flag2 = true;
				}
			}
			
			if (SpeedSlider.value < SpeedValue)
			{
				SpeedSlider.value += 0.1f;
				if (SpeedSlider.value >= SpeedValue)
				{
					SpeedSlider.value = SpeedValue;
					flag3 = true;
				}
			}
			else
			{
				SpeedSlider.value -= 0.1f;
				if (SpeedSlider.value <= SpeedValue)
				{
					SpeedSlider.value = SpeedValue;
					flag3 = true;
				}
			}
			
			if (GatherSlider.value < GatherValue)
			{
				GatherSlider.value += 0.1f;
				if (GatherSlider.value >= GatherValue)
				{
					GatherSlider.value = GatherValue;
					flag4 = true;
				}
			}
			else
			{
				GatherSlider.value -= 0.1f;
				if (GatherSlider.value <= GatherValue)
				{
					GatherSlider.value = GatherValue;
					flag4 = true;
				}
			}
			
			if (ZhiHuiLiSlider.value < ZhiHuiValue)
			{
				ZhiHuiLiSlider.value += 0.1f;
				if (ZhiHuiLiSlider.value >= ZhiHuiValue)
				{
					ZhiHuiLiSlider.value = ZhiHuiValue;
					flag5 = true;
				}
			}
			else
			{
				ZhiHuiLiSlider.value -= 0.1f;
				if (ZhiHuiLiSlider.value <= ZhiHuiValue)
				{
					ZhiHuiLiSlider.value = ZhiHuiValue;
					flag5 = true;
				}
			}
			
			if (LoadSlider.value < LoadValue)
			{
				LoadSlider.value += 0.1f;
				if (LoadSlider.value >= LoadValue)
				{
					LoadSlider.value = LoadValue;
					flag6 = true;
				}
			}
			else
			{
				LoadSlider.value -= 0.1f;
				if (LoadSlider.value <= LoadValue)
				{
					LoadSlider.value = LoadValue;
					flag6 = true;
				}
			}
			// 当所有值都已经是设置好的值的時候执行添加动画
			if (flag1 && flag2 && flag3 && flag4 && flag5 && flag6)
			{
				//完成属性更新的动画
				isChange = false;
				DefSlider.AddValue(DefAddValue);
				HealthSlider.AddValue(HealthAddValue);
				SpeedSlider.AddValue(SpeedAddValue);
				LoadSlider.AddValue(LoadAddValue);
				ZhiHuiLiSlider.AddValue(ZhiHuiAddValue);
				GatherSlider.AddValue(GatherAddValue);
			}
		}
	}

	/// <summary>
	/// Toggles the view. When isClickSlider is false it switches to the sliders and restarts the
	/// animation by clearing the flags. When it is true it leaves the slider view: in buy mode it
	/// shows the radar diagram; otherwise it hides sliders and diagram, opens the profile sub-panel
	/// and requests the profile from the server.
	/// </summary>
	public void OnClickDiagramOrSlider()
	{
		if (isClickSlider == false)
		{
			setAttrDiagramOrSlider(true);
			isClickSlider = true;
			
			if (curIsBuyShow == true)
			{
				if(CheckDexLabel!= null)
				{
					CheckDexLabel.text = ExlDataMgr.GetText(2000571);
				}
				flag1 = false;flag2 = false;flag3 = false;flag4 = false;flag5 = false;flag6 = false;
				isChange = true;
			}
			else
			{
				if(CVDesProfileObj != null)
				{
					CVDesProfileObj.gameObject.SetActive(false);
				}
				if(CheckDexLabel!= null)
				{
					CheckDexLabel.text = ExlDataMgr.GetText(2000580);
				}
				flag1 = false;flag2 = false;flag3 = false;flag4 = false;flag5 = false;flag6 = false;
				isChange = true;
			}
		}
		else
		{
			isClickSlider = false;
			if (curIsBuyShow == true)
			{
				//关闭简介面板
				if(CVDesProfileObj != null)
				{
					CVDesProfileObj.gameObject.SetActive(false);
				}
				setAttrDiagramOrSlider(false);
			}
			else
			{
				//打开简介面板
				if(CVDesProfileObj != null)
				{
					CVDesProfileObj.gameObject.SetActive(true);
				}
				//隐藏属性滑动条或者信息雷达图
				if(AttrSliderObj != null)
				{
					AttrSliderObj.SetActive(false);
				}
				if(DiagramMgr != null)
				{
					DiagramMgr.gameObject.SetActive(false);
				}
				
				// The profile panel is initialised before the request goes out, and the loading
				// indicator is opened with 10f while the reply is awaited.
				CVDesProfile.Init(curCVInfo.produceId);
				LittleLoading.Open(10f);
				GameSendMsg.C2SCVProfile(curCVInfo.produceId);
			}
			if(CheckDexLabel!= null)
			{
				CheckDexLabel.text = ExlDataMgr.GetText(2001100);
			}
		}
	}
	
	/// <summary>
	/// Stops the animation first so Update does not keep moving sliders that SetCVNullData has just
	/// zeroed, then closes the window.
	/// </summary>
	void HideDes()
	{
		isChange = false;
		SetCVNullData();
		// 返回
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	/// <summary>
	/// The selectors are built only once, guarded by IsInitialItems, from all qualities and the max
	/// plane level in AirPlaneMgr; later calls only move the selection to the given quality and
	/// level.
	/// </summary>
	void InitialChangeQualNode(int qual, int level)
	{
		//为阶级选择和等级滑动栏赋值
		tempPlaneQual = qual;
		tempPlaneLeve = level;
		if (!AirSelectQual.IsInitialItems)
		{
			List<int> allQuals = Game.AirPlaneMgr.GetAllQuals();
			AirSelectQual.Initial(allQuals, EventRefreshQual);
			AirSlider.Initial(level,Game.AirPlaneMgr.GetMaxLevelPlane(),EventRefreshLevel);
		}
		AirSelectQual.SelectQual(qual, false);		
		AirSlider.RefreshSlider(level);
	}

	/// <summary>
	/// Called by the level slider; stores the chosen level and rebuilds the preview.
	/// </summary>
	void EventRefreshLevel(int level)
	{
		tempPlaneLeve = level;
		RefreshPlaneAttribute();
	}

	void EventRefreshQual(int qual)
	{
		tempPlaneQual = qual;
		RefreshPlaneAttribute();
	}

	//根据当前选择的等级和阶级刷新详细页面
	void RefreshPlaneAttribute()
	{
		AirSlider.LabNumber.text = tempPlaneLeve.ToString();
		// The previewed level and quality are written into a copy, so the object the caller
		// holds keeps its own values.
		S2CAirCraftCarrier previewInfo = ProtoBuf.Serializer.DeepClone(curCVInfo);
		previewInfo.level = tempPlaneLeve;
		previewInfo.colorQuality = tempPlaneQual;
		Init(previewInfo, !isClickSlider);
		curIsBuyShow = true;
	}

	//分解按键回调函数
	public void OnDecomposeButtonClick()
	{
		// The opened window is cast to CVDecomposeUI, which throws if the prefab's component is
		// another type; it receives curCVInfo, which after a preview is the preview copy.
		ComponentBase decomposeWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDecomposeUI", 0);
		CVDecomposeUI win01 = (CVDecomposeUI)decomposeWindow;
		win01.InitCVDecomposeUI(curCVInfo, false);
	}
}
