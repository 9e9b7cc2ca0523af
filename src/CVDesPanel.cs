/*
 * Shows one carrier's details from a server carrier record and table rows, and animates six
 * attribute bars toward values normalized against each attribute's table maximum. Init clears the
 * previous bars and bonus totals and picks the bar view or the diagram view, depending on whether
 * the panel is opened from a purchase screen. It then computes base fractions (SetCVAttribute),
 * adds quality-tier boosts (SetAddProfileValue) and equipment bonuses (SetCVEquipmentAttribute)
 * through AddValueByAttId, and fills the header texts. Update moves every bar toward its base
 * fraction and, once all six have settled, adds the accumulated bonus fractions on top.
 * OnClickDiagramOrSlider switches between the bar view and either the diagram or a profile
 * sub-panel that is filled from a server request.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using net_pb;

/// <summary>
/// Every attribute has three widgets assigned in the inspector: a value label, a bar, and a label
/// for the bonus total.
/// </summary>
public class CVDesPanel : ComponentBase {
	public UITexture CVDesHeadIcon;
	public UILabel CVDesNameLabel;
	public UILabel CVDesLabel;
	public UILabel CVLvLabel;
	public CVBaseAttributeMgrUI BaseAttributeMgrUI;
	public UILabel CVDesExpLabel;

	//属性滑动条集
	//耐久
	public UILabel HealthAttLab;
	public UISlider HealthSlider;
	public UILabel HealthAddAttLab;
	//防御值
	public UILabel DefValueLabel;
	public UISlider DefSlider;
	public UILabel DefAddValueLabel;
	//飞行速度
	public UILabel SpeedValueLabel;
	public UISlider SpeedSlider;
	public UILabel SpeedAddValueLabel;
	//指挥力
	public UILabel ZhiHuiLiValueLab;
	public UISlider ZhiHuiLiSlider;
	public UILabel ZhiHuiLiAddValueLab;
	//载机量
	public UILabel LoadValueLabel;
	public UISlider LoadSlider;
	public UILabel LoadAddValueLabel;
	//侦查力
	public UILabel GatherValueLabel;
	public UISlider GatherSlider;
	public UILabel GatherAddValueLabel;

	public GameObject AttrSliderObj;
	public AttrDiagramMgr DiagramMgr;
	public UILabel CheckDexLabel;
	public CVDesProfilePanel CVDesProfile;
	public GameObject CVDesProfileObj;

	/// <summary>
	/// curCVProduceId identifies the owned carrier instance and is used for equipment and profile
	/// lookups; curCVInfoId is the carrier's table row id and is used for table and diagram
	/// lookups.
	/// </summary>
	private int curCVProduceId;
	private int curCVInfoId;
	private int curCVQuality;

	//属性值
	private float HealthValue; //耐久属性的值
	/// <summary>
	/// Every attribute keeps four numbers: the base fraction of its maximum (e.g. HealthValue), the
	/// bonus fraction added after the animation (…AddValue), the integer table maximum (…_Max), and
	/// the raw bonus total shown in the bonus label (…Value_add).
	/// </summary>
	private float HealthAddValue;
	private int Health_Max; //耐久的最大值
	private float HealthValue_add;
	private float DefValue;//防御属性的值
	private float DefAddValue;
	private int Def_Max;
	private float DefValue_add;
	private float SpeedValue;//飞行速度的值
	private float SpeedAddValue;
	private int Speed_Max;
	private float SpeedValue_add;
	private float ZhiHuiValue;//指挥力的值
	private float ZhiHuiAddValue;
	private int ZhiHui_Max;
	private float ZhiHuiValue_add;
	private float LoadValue;//载机量的值
	private float LoadAddValue;
	private int Load_Max;
	private float LoadValue_add;
	private float GatherValue;//侦查能力的值
	private float GatherAddValue;
	private int Gather_Max;
	private float GatherValue_add;

	private ExlRow curCVLine;
	private int curCVLv;
	private long curCVExp;
	private net_pb.S2CAirCraftCarrier curCVInfo;
	private bool curIsBuyShow;
	private string _CurrCVDesHeadIcon;

	/// <summary>
	/// In Update, flag1 to flag6 mark that the health, defense, speed, gather, command and load
	/// bars, in that order, have reached their targets.
	/// </summary>
	private bool flag1 = false;
	private bool flag2 = false;
	private bool flag3 = false;
	private bool flag4 = false;
	private bool flag5 = false;
	private bool flag6 = false;
	/// <summary>
	/// isChange turns on the bar animation in Update; isClickSlider records whether the bar view is
	/// showing, which tells OnClickDiagramOrSlider which way to switch.
	/// </summary>
	private bool isChange = false;
	private bool isClickSlider = true;

	/// <summary>
	/// The order of steps matters. SetCVNullData must come first because AddValueByAttId
	/// accumulates with +=, so totals from a previous carrier would otherwise carry over.
	/// SetCVAttribute must run before the two bonus methods because it sets the maxima they divide
	/// by.
	/// </summary>
	public void Init(S2CAirCraftCarrier cvInfo,bool isBuyShow = false) {
		curCVProduceId = cvInfo.produceId;
		curIsBuyShow = isBuyShow;
		curCVInfo = cvInfo;
		curCVInfoId = cvInfo.infoId;
		curCVLine = ExlDataMgr.CVData.GetRowById (cvInfo.infoId);
		curCVLv = cvInfo.level;
		curCVExp = cvInfo.exp;
		curCVQuality = (int)curCVLine.GetRowField (ExlField_CVData.CVQuality_New);
		SetCVNullData ();
		if (CVDesProfileObj != null) {
			CVDesProfileObj.gameObject.SetActive (false);
		}

		// In purchase mode the panel opens on the diagram, and isClickSlider is false, so the
		// first click switches to the bars.
		if (isBuyShow) {//购买界面
			isClickSlider = false;
			setDiagram();
			setAttrDiagramOrSlider(false);
			if (CheckDexLabel != null) {
				CheckDexLabel.text = ExlDataMgr.GetText(2000579);
			}
		}else{
			isClickSlider = true;
			if (CheckDexLabel != null) {
				CheckDexLabel.text = ExlDataMgr.GetText(2000580);
			}
			setAttrDiagramOrSlider(true);
		}
		SetCVAttribute ();
		SetAddProfileValue ();
		SetCVEquipmentAttribute ();
		SetDesPanel ();
		// In purchase mode the bars stay at zero until the player switches to the bar view, which
		// turns isChange on.
		if (isBuyShow) { //购买打开时不进行滑动条的渐变
			isChange = false;
		} else { //在拦截机界面进行渐变
			isChange = true;
		}
	}

	/// <summary>
	/// Defense, speed, command, load and gather each take the level-based value from the carrier
	/// table, add the quality-tier row's flat value when that row exists, and divide by the maximum
	/// from the carrier's row. Example: defense 1,200 against Def_Max 2,000 gives DefValue 0.6,
	/// which Update then animates toward.
	/// </summary>
	private void SetCVAttribute() {
		if (CVLvLabel != null) {
			CVLvLabel.text = curCVLv.ToString ();
		}
		int hpValue = Game.CVMgr.GetCVBaseHpByCvId (curCVInfo);
		ExlRow cvQualityRow = ExlField_CVQualityNew.GetQualityRow (curCVInfo.infoId, curCVInfo.colorQuality);
		// The maximum is parsed from the field's string form, so the field must hold integer text
		// or int.Parse throws.
		Health_Max = int.Parse (curCVLine.GetRowField (ExlField_CVData.CV_HP_Z).ToString());
		HealthAttLab.text = GameCoinUtil.ToQianFenHaoString(hpValue);

		// The health fraction is shaped by an exponent read from game config. With weight 0.5, hp
		// 400 and max 1,600 it is 20/40 = 0.5, where a plain ratio would give 0.25.
		float HpWeight = float.Parse (ExlField_GameConfig.GetArg1 (83));
		HealthValue = Mathf.Pow(hpValue, HpWeight) * 1f / (Mathf.Pow (Health_Max, HpWeight) * 1f);

		int defValue = ExlField_CVData.GetDefRealValue (curCVInfo.infoId, curCVInfo.level);;
		if (cvQualityRow != null) {
			defValue += (int)cvQualityRow.GetRowField(ExlField_CVQualityNew.CVDef_Z);//加上初始品阶的属性
		}
		DefValueLabel.text = GameCoinUtil.ToQianFenHaoString(defValue);                                      
		Def_Max = (int)curCVLine.GetRowField (ExlField_CVData.CVDef_Z);
		DefValue = defValue * 1f / (Def_Max * 1f);

		int speedValue = ExlField_CVData.GetSpeedRealValue (curCVInfo.infoId, curCVInfo.level);
		if (cvQualityRow != null) {
			speedValue += (int)cvQualityRow.GetRowField(ExlField_CVQualityNew.Speed_Z);
		}
		// The speed, load and gather labels append a localized suffix text after the formatted
		// number.
		SpeedValueLabel.text = GameCoinUtil.ToQianFenHaoString(speedValue)+" "+ExlDataMgr.GetText(4901);
		Speed_Max = (int)curCVLine.GetRowField (ExlField_CVData.Speed_Z);
		SpeedValue = speedValue * 1f / (Speed_Max * 1f);

		int zhiHuiValue = ExlField_CVData.GetCommandRealValue (curCVInfo.infoId, curCVInfo.level);
		if (cvQualityRow != null) {
			zhiHuiValue +=(int)cvQualityRow.GetRowField (ExlField_CVQualityNew.Command_Z);
		}
		ZhiHuiLiValueLab.text = GameCoinUtil.ToQianFenHaoString(zhiHuiValue);
		ZhiHui_Max = (int)curCVLine.GetRowField (ExlField_CVData.Command_Z);
		ZhiHuiValue = zhiHuiValue * 1f / (ZhiHui_Max * 1f);

		int loadValue = ExlField_CVData.GetLoadRealValue (curCVInfo.infoId, curCVInfo.level);
		if (cvQualityRow != null) {
			loadValue += (int)cvQualityRow.GetRowField (ExlField_CVQualityNew.Cargo_Z);
		}
		LoadValueLabel.text = GameCoinUtil.ToQianFenHaoString(loadValue)+" "+ExlDataMgr.GetText(4900);
		Load_Max = (int)curCVLine.GetRowField (ExlField_CVData.Cargo_Z);
		LoadValue = loadValue * 1f / (Load_Max * 1f);

		int gatherValue = ExlField_CVData.GetGatherRealValue (curCVInfo.infoId, curCVInfo.level);
		if (cvQualityRow != null) {
			gatherValue += (int)cvQualityRow.GetRowField (ExlField_CVQualityNew.Gather_Z);
		}
		GatherValueLabel.text = GameCoinUtil.ToQianFenHaoString(gatherValue)+" "+ExlDataMgr.GetText(4904);
		Gather_Max = (int)curCVLine.GetRowField (ExlField_CVData.Gather_Z);
		GatherValue = gatherValue * 1f / (Gather_Max * 1f);
	}

	/// <summary>
	/// Fills the icon, name, description, special attributes and experience label; nothing is set
	/// when the carrier row was not found.
	/// </summary>
	private void SetDesPanel() {
		if (curCVLine != null) {
			_CurrCVDesHeadIcon=curCVLine.GetRowField (ExlField_CVData.HeadRes).ToString();
			// If the texture is not yet local, DownLoadAssetCallback reloads it once the download
			// ends.
			CVDesHeadIcon.mainTexture=GameAssetCache.LoadTexture(_CurrCVDesHeadIcon, true, true, true, true,true,null,new DownLoadEndCallback(DownLoadAssetCallback));
			CVDesNameLabel.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVName).ToString())+"-"+ExlDataMgr.GetText(5018)+" "+ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CaptainName).ToString());
			CVDesLabel.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVDescription).ToString());
			if(BaseAttributeMgrUI!=null){
                // The clamp writes colorQuality back into the record passed to Init, so anything
                // else holding that record sees at least 1.
                if (curCVInfo.colorQuality < 1) {
                    curCVInfo.colorQuality = 1;
                }
				ExlRow cvQualityRow=ExlField_CVQualityNew.GetQualityRow(curCVInfo.infoId,curCVInfo.colorQuality);//品阶
				// The same quality row is passed for both row arguments.
				BaseAttributeMgrUI.InitSpecialAttribute(curCVInfo,cvQualityRow,cvQualityRow);
			}
			//经验值初始化和进度条处理
			long curmaxexp=ExlField_CVLevel.GetMaxExpByLv(curCVQuality,curCVLv);
			CVDesExpLabel.text=GameCoinUtil.ToQianFenHaoString(curCVExp)+"/"+GameCoinUtil.ToQianFenHaoString(curmaxexp);
		}
	}
	/// <summary>
	/// Compares names case-insensitively with the icon currently wanted, so a download that
	/// finishes after the panel has switched to another carrier is ignored.
	/// </summary>
	void DownLoadAssetCallback(string assetName)
	{
		if (!string.IsNullOrEmpty (_CurrCVDesHeadIcon)&&_CurrCVDesHeadIcon.ToLower()==assetName.ToLower()) {
			CVDesHeadIcon.mainTexture=GameAssetCache.LoadTexture(_CurrCVDesHeadIcon, true, true, true, true,true,null,new DownLoadEndCallback(DownLoadAssetCallback));
		}
	}
		
	/// <summary>
	/// 载机豪华属性加成值的获取.
	/// </summary>
	private void SetAddProfileValue() {
		// The quality row can name up to three boost ids. Each id is resolved in the RoleBoosts
		// table, and the amount from the matching Num_n field is added only when BattleType is 4
		// or 6 and ValueType is not 1. Example: a boost row with AttributeID 2, BattleType 4,
		// ValueType 0 and Num_1 = 50 raises DefValue_add by 50.
		ExlRow cvQualityRow=ExlField_CVQualityNew.GetQualityRow(curCVInfo.infoId,curCVInfo.colorQuality);//品阶
		// Without a quality row for this carrier and color quality, no tier boosts are applied.
		if (cvQualityRow == null) {
			return;
		}
		int SpecialBoostId_1 = 0;
		int ValueType1 = 0;	int BoostAttributeId_1 = 0; //属性增幅的ID ，以及类型。
		int BattleType1 = 0;
		SpecialBoostId_1=(int)cvQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);  //品阶表格中增幅的 ID


		int itemValue_1 = 0; //属性增幅值
		// An id of zero or below marks an empty slot and is skipped.
		if (SpecialBoostId_1 > 0) {
			ExlRow itemQualityRow1 = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostId_1); //属性增幅表 serialID
			// If the boost row is missing, BattleType1 stays 0, so the check below adds nothing.
			if (itemQualityRow1 != null) {
				BoostAttributeId_1 = (int)itemQualityRow1.GetRowField(ExlField_RoleBoosts.AttributeID);
				BattleType1 = (int)itemQualityRow1.GetRowField(ExlField_RoleBoosts.BattleType);
				ValueType1 = (int)itemQualityRow1.GetRowField(ExlField_RoleBoosts.ValueType);
			}

			if (BattleType1 == 4 || BattleType1 == 6) {//4 为载机属性
				itemValue_1 = (int)cvQualityRow.GetRowField(ExlField_CVQualityNew.Num_1);
				if (ValueType1 != 1) {
					AddValueByAttId(BoostAttributeId_1,itemValue_1);
				}
			}
		}

		int SpecialBoostId_2 = 0;//属性增幅的ID
		int ValueType2 = 0;
		int BoostAttributeId_2 = 0;//属性增幅的类型id
		int BattleType2 = 0;
		SpecialBoostId_2=(int)cvQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);//品阶表格中增幅的ID

		int itemValue_2=0;
		if (SpecialBoostId_2 > 0) {
			ExlRow itemQualityRow2 = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostId_2);//属性增幅表 serialID
			if (itemQualityRow2 != null) {
				BoostAttributeId_2 = (int)itemQualityRow2.GetRowField(ExlField_RoleBoosts.AttributeID);
				BattleType2 = (int)itemQualityRow2.GetRowField(ExlField_RoleBoosts.BattleType);
				ValueType2 = (int)itemQualityRow2.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			if (BattleType2 == 4 || BattleType2 == 6) {
				itemValue_2=(int)cvQualityRow.GetRowField(ExlField_CVQualityNew.Num_2);
				if (ValueType2 != 1) {
					AddValueByAttId(BoostAttributeId_2,itemValue_2);
				}
			}
		}

		int SpecialBoostId_3=(int)cvQualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);//品阶表格中增幅的ID
		int ValueType3 = 0;
		int BoostAttributeId_3 = 0;
		int BattleType3 = 0;
		int itemValue_3=0;

		// The third slot is looked up without checking the id first; a missing row leaves
		// BattleType3 at 0, so nothing is added.
		ExlRow itemQualityRow3 = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostId_3);
		if (itemQualityRow3 != null) {
			BoostAttributeId_3 = (int)itemQualityRow3.GetRowField(ExlField_RoleBoosts.AttributeID);
			BattleType3 = (int)itemQualityRow3.GetRowField(ExlField_RoleBoosts.BattleType);
			ValueType3 = (int)itemQualityRow3.GetRowField(ExlField_RoleBoosts.ValueType);
		}
		if (BattleType3 == 4||BattleType3 == 6) {
			itemValue_3=(int)cvQualityRow.GetRowField(ExlField_CVQualityNew.Num_3);
			if (ValueType3 != 1) {
				AddValueByAttId(BoostAttributeId_3,itemValue_3);
			}
		}
	}

	/// <summary>
	/// 装备增幅计算
	/// </summary>
	private void SetCVEquipmentAttribute() {
		//防御
		AddValueByAttId (2, Game.CVMgr.GetCVEquipAddByAttriID (curCVProduceId, 2));
		//耐久
		AddValueByAttId (3, Game.CVMgr.GetCVEquipAddByAttriID (curCVProduceId, 3));
		//速度
		AddValueByAttId (4, Game.CVMgr.GetCVEquipAddByAttriID (curCVProduceId, 4));
		//载机量
		AddValueByAttId (5, Game.CVMgr.GetCVEquipAddByAttriID (curCVProduceId, 5));
		//指挥力
		AddValueByAttId (11, Game.CVMgr.GetCVEquipAddByAttriID (curCVProduceId, 11));
		//侦查能力
		AddValueByAttId (12, Game.CVMgr.GetCVEquipAddByAttriID (curCVProduceId, 12));
	}



	/// <summary>
	/// Adds the value by attribute identifier.
	/// </summary>
	/// <param name="attributeId">Attribute identifier. 当前载机属性的ID.</param>
	/// <param name="val">增幅值.</param>
	private void AddValueByAttId(int attributeId,int val) {
		// Adds a bonus to one attribute twice: as a fraction of that attribute's maximum for the
		// bar, and as a raw amount for the label. Ids other than 2, 3, 4, 5, 11 and 12 are
		// ignored. Example: with Def_Max 2,000, bonuses of 50 and 150 give DefAddValue 0.1 and the
		// label "+ 200".
		switch (attributeId) {
		case 2://防御
			DefAddValue += val*1f / (Def_Max*1f);
			DefValue_add += val;
			// A total of zero or less clears the label, while a negative total still lowers the
			// bonus fraction added to the bar.
			if(DefValue_add > 0){
				DefAddValueLabel.text = "+ "+ DefValue_add;
			}else{
				DefAddValueLabel.text = string.Empty;
			}	
			break;
		case 3://耐久
			HealthAddValue += val*1f /(Health_Max*1f);
			HealthValue_add += val;
			if(HealthValue_add > 0){
				HealthAddAttLab.text = "+ "+ HealthValue_add;
			}else{
				HealthAddAttLab.text = string.Empty;
			}
			break;
		case 4://速度
			SpeedAddValue += val*1f /(Speed_Max*1f);
			SpeedValue_add += val;
			if(SpeedValue_add > 0){
				SpeedAddValueLabel.text = "+ "+ SpeedValue_add;
			}else{
				SpeedAddValueLabel.text = string.Empty;
			}
			break;
		case 5://载机量
			LoadAddValue += val*1f /(Load_Max*1f);
			LoadValue_add += val;
			if(LoadValue_add > 0){
				LoadAddValueLabel.text = "+ "+ LoadValue_add;
			}else{
				LoadAddValueLabel.text = string.Empty;
			}
			break;
		case 11://指挥力
			ZhiHuiAddValue += val*1f /(ZhiHui_Max*1f);
			ZhiHuiValue_add += val;
			if(ZhiHuiValue_add > 0){
				ZhiHuiLiAddValueLab.text = "+ "+ ZhiHuiValue_add;
			}else{
				ZhiHuiLiAddValueLab.text = string.Empty;
			}
			break;
		case 12://侦查能力
			GatherAddValue += val*1f /(Gather_Max*1f);
			GatherValue_add += val;
			if(GatherValue_add > 0){
				GatherAddValueLabel.text = "+ "+ GatherValue_add;
			}else{
				GatherAddValueLabel.text = string.Empty;
			}
			break;
		}
	}

	/// <summary>
	/// 初始化增加值为0
	/// </summary>
	private void SetCVNullData() {
		// Clearing the flags makes Update wait again until every bar has settled before it adds
		// the bonus fractions.
		flag1 = false;flag2 = false;flag3 = false;flag4 = false;flag5 = false;flag6 = false;
		DefAddValue = 0f;
		HealthAddValue = 0f;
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
		// The bars restart at 0, so they grow from empty each time a carrier is shown.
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

	/// <summary>
	/// 显示图鉴形式的数据.
	/// </summary>
	private void setDiagram(){
		// Switches the label to the diagram-view text and fills the diagram from the carrier's
		// table id.
		if (CheckDexLabel != null) {
			CheckDexLabel.text = ExlDataMgr.GetText(2000579);
		}
		if ( DiagramMgr != null) {
			DiagramMgr.Init (6, 96);
			DiagramMgr.SetDiagram (1,curCVInfoId);
		}
	}

	/// <summary>
	/// 根据active显示 滑块图 图片 .
	/// </summary>
	/// <param name="isactive">If set to <c>true</c> isactive.</param>
	private void setAttrDiagramOrSlider(bool isactive){
		// The two views are exclusive: true shows the bars and hides the diagram, false does the
		// opposite.
		if (AttrSliderObj != null) {
			AttrSliderObj.SetActive (isactive);
		}
		if (DiagramMgr != null) {
			DiagramMgr.gameObject.SetActive (!isactive);
		}
	}

	/// <summary>
	/// Each frame, every bar steps 0.1 toward its target and clamps on it, which sets its flag.
	/// Example: a target of 0.35 from 0 gives 0.1, 0.2 and 0.3, then 0.4 is clamped to 0.35 on the
	/// fourth frame. A bar already on its target steps down and is clamped straight back. The speed
	/// depends on frame count, not elapsed time.
	/// </summary>
	void Update() {
		if (isChange) {
			if (HealthSlider.value < HealthValue){
				HealthSlider.value += 0.1f;
				if (HealthSlider.value >= HealthValue) {
					HealthSlider.value = HealthValue;
					flag1 = true;
				}
			} else {
				HealthSlider.value -= 0.1f;
				if (HealthSlider.value <= HealthValue) {
					HealthSlider.value = HealthValue;
					flag1 = true;
				}
			}

			if (DefSlider.value < DefValue){
				DefSlider.value += 0.1f;
				if (DefSlider.value >= DefValue) {
					DefSlider.value = DefValue;
					flag2 = true;
				}
			} else {
				DefSlider.value -= 0.1f;
				if (DefSlider.value <= DefValue) {
					DefSlider.value = DefValue;
					flag2 = true;
				}
			}

			if (SpeedSlider.value < SpeedValue){
				SpeedSlider.value += 0.1f;
				if (SpeedSlider.value >= SpeedValue) {
					SpeedSlider.value = SpeedValue;
					flag3 = true;
				}
			} else {
				SpeedSlider.value -= 0.1f;
				if (SpeedSlider.value <= SpeedValue) {
					SpeedSlider.value = SpeedValue;
					flag3 = true;
				}
			}

			if (GatherSlider.value < GatherValue){
				GatherSlider.value += 0.1f;
				if (GatherSlider.value >= GatherValue) {
					GatherSlider.value = GatherValue;
					flag4 = true;
				}
			} else {
				GatherSlider.value -= 0.1f;
				if (GatherSlider.value <= GatherValue) {
					GatherSlider.value = GatherValue;
					flag4 = true;
				}
			}

			if (ZhiHuiLiSlider.value < ZhiHuiValue){
				ZhiHuiLiSlider.value += 0.1f;
				if (ZhiHuiLiSlider.value >= ZhiHuiValue) {
					ZhiHuiLiSlider.value = ZhiHuiValue;
					flag5 = true;
				}
			} else {
				ZhiHuiLiSlider.value -= 0.1f;
				if (ZhiHuiLiSlider.value <= ZhiHuiValue) {
					ZhiHuiLiSlider.value = ZhiHuiValue;
					flag5 = true;
				}
			}

			if (LoadSlider.value < LoadValue){
				LoadSlider.value += 0.1f;
				if (LoadSlider.value >= LoadValue) {
					LoadSlider.value = LoadValue;
					flag6 = true;
				}
			} else {
				LoadSlider.value -= 0.1f;
				if (LoadSlider.value <= LoadValue) {
					LoadSlider.value = LoadValue;
					flag6 = true;
				}
			}

			// Once every bar has settled, the bonus fractions are added on top through AddValue,
			// exactly once, because isChange is cleared here. Opening the slider view again clears
			// the flags, so the bars settle back on their targets before the bonuses are added
			// once more.
			if (flag1 && flag2 && flag3 && flag4 && flag5 && flag6) {
				isChange = false;
				DefSlider.AddValue (DefAddValue);
				HealthSlider.AddValue (HealthAddValue);
				SpeedSlider.AddValue (SpeedAddValue);
				LoadSlider.AddValue (LoadAddValue);
				ZhiHuiLiSlider.AddValue (ZhiHuiAddValue);
				GatherSlider.AddValue (GatherAddValue);
			}
		}
	}


	/// <summary>
	/// From the bar view, a purchase-mode panel goes to the diagram and an owned carrier goes to
	/// the profile sub-panel. From either of those, it returns to the bars and restarts their
	/// animation.
	/// </summary>
	public void OnClickDiagramOrSlider() {
		if (!isClickSlider) { //此时是显示图鉴
			
			setAttrDiagramOrSlider (true);
			isClickSlider = true;
			// In purchase mode, going back to the bars shows a different label text than for an
			// owned carrier.
			if (curIsBuyShow) { 
				if (CheckDexLabel != null) {
					CheckDexLabel.text = ExlDataMgr.GetText(2000571);
				}
				flag1 = false;flag2 = false;flag3 = false;flag4 = false;flag5 = false;flag6 = false;
				isChange = true;
			} else { 
				if (CVDesProfileObj != null) {
					CVDesProfileObj.gameObject.SetActive (false);
				}
				if (CheckDexLabel != null) {
					CheckDexLabel.text = ExlDataMgr.GetText(2000580);
				}
				flag1 = false;flag2 = false;flag3 = false;flag4 = false;flag5 = false;flag6 = false;
				isChange = true;
			}
		}else{
			isClickSlider = false;
			if (curIsBuyShow) { //外部调用不能选骨干
				if (CVDesProfileObj != null) {
					CVDesProfileObj.gameObject.SetActive (false);
				}
				setAttrDiagramOrSlider(false);
			} else {
				// For an owned carrier, the profile replaces both the bars and the diagram.
				if (CVDesProfileObj != null) {
					CVDesProfileObj.gameObject.SetActive (true);
				}
				if (AttrSliderObj != null) {
					AttrSliderObj.SetActive (false);
				}
				if (DiagramMgr != null) {
					DiagramMgr.gameObject.SetActive (false);
				}
				// The profile panel is initialized with the produce id, a loading indicator is
				// opened, and the profile is then requested from the server for that carrier.
				CVDesProfile.Init(curCVInfo.produceId);
				LittleLoading.Open (10f);
				GameSendMsg.C2SCVProfile (curCVInfo.produceId);
			}
			if (CheckDexLabel != null) {
				CheckDexLabel.text = ExlDataMgr.GetText(2000579);
			}
		}
	}

	/// <summary>
	/// Stops the animation and clears all bars and labels before closing the window, so the next
	/// Init starts from empty widgets.
	/// </summary>
	private void  HideDes() {
		isChange=false;
		SetCVNullData();
		WorldUIMain.Instance.CloseWindowsBase(null);
	}


}
