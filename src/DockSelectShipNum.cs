/*
 * Lets the player pick a ship type and how many troops of it to send to one formation slot.
 * InitShipNum stores the formation and slot, then AddAllShips builds one scroll entry per unlocked
 * ship id. After 0.1 s the entry for the requested ship is centered. Each time centering finishes,
 * CenTer reads the centered entry's ID and InitShipID refreshes the colours, arrows, stat bars, OK
 * button and troop count. The count Num is clamped by SetNum to the commander limit and the troops
 * in stock, and ClickOK hands it to the formation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DockSelectShipNum : ComponentBase {
	public UISprite TypeBg; //类型背景
	public UISprite TypeGun; //类型大炮
	public UILabel TypeLabel; //类型名称
	public UILabel Name; //舰船名称
	public UILabel TroopNum; //出兵数
	public UISlider ChoiceSlider; //滑动
	public UILabel ChoiceNumLabel; //选择数据
	public SliderValueAndAddValue AttackSlider; //攻击
	public SliderValueAndAddValue DefenceSlider; //生命护盾
	public SliderValueAndAddValue BloodSlider; //船体
	public SliderValueAndAddValue SpeedSlider; //速度
	public SliderValueAndAddValue LoadSlider; //载重
	public UISprite SpAttack; //攻击
	public UISprite SpDefence; //生命护盾
	public UISprite SpBlood; //船体
	public UISprite SpSpeed; //速度
	public UISprite SpLoad; //载重
	public UILabel AttackLabel; //攻击
	public UILabel DefenceLabel; //生命护盾
	public UILabel BloodLabel; //船体
	public UILabel SpeedLabel; //速度
	public UILabel LoadLabel; //载重
	public UIButton OKBtn; //确定按钮
	public UIGrid uigrid; //船列表
	public UIScrollView scrowview; //滚动条
	public UITexture IconBg; //图标背景
	private UnityEngine.Color Zhanlie = new UnityEngine.Color (234f / 255f, 79f / 255f, 72f / 255f); //战列颜色
	private UnityEngine.Color Xunyang = new UnityEngine.Color (83f / 255f, 201f / 255f, 88f / 255f); //巡洋颜色
	private UnityEngine.Color Quzhu = new UnityEngine.Color (226f / 255f, 194f / 255f, 97f / 255f); //驱逐颜色
	private UnityEngine.Color QuzhuBg = new UnityEngine.Color (1f, 207f / 255f, 3f / 255f); //驱逐背景颜色
	private UnityEngine.Color Blue = new UnityEngine.Color (75f / 255f, 182f / 255f, 241f / 255f); //蓝颜色
	public UISprite LeftLight; //两边灯
	public UISprite RightLight;
	public UICenterOnChild CenterOnChild; //居中
	/// <summary>
	/// Keys are 1-based positions in the grid, in ascending ship-id order, not ship ids; ClickLeft,
	/// ClickRight and GetIndex rely on the keys being consecutive.
	/// </summary>
	Dictionary<int, GameObject> Children = new Dictionary<int, GameObject> (); //船列表
	public GameObject LeftObj; //左侧的input
	public GameObject RightObj; //右侧的input
	public GameObject Effect; //光效
	/// <summary>
	/// Prefab loaded in Awake and cloned once per unlocked ship by AddAllShips.
	/// </summary>
	private GameObject Child; //船
	/// <summary>
	/// Base stat as a fraction of its table maximum, in 0..1 when the base does not exceed the
	/// maximum.
	/// </summary>
	private float AttackValue = 0; //船上攻击调谐值
	private float DefenceValue = 0; //船上防御调谐值
	private float BloodValue = 0; //船上生命调谐值
	private float SpeedValue = 0; //船上速度调谐值
	private float LoadValue = 0; //船上荷载调谐值
	/// <summary>
	/// Weapon bonus as a fraction of the same maximum, clipped in SetState so that base plus bonus
	/// never exceeds 1.
	/// </summary>
	private float AttackValue2 = 0; //用变化值计算的攻击调谐值
	private float DefenceValue2 = 0; //用变化值计算的防御调谐值
	private float BloodValue2 = 0; //用变化值计算的生命调谐值
	private float SpeedValue2 = 0; //用变化值计算的速度调谐值
	private float LoadValue2 = 0; //用变化值计算的荷载调谐值
	/// <summary>
	/// Summed from the attribute rows of the ship's weapons by SetWeaponValue; reset for each ship.
	/// </summary>
	private float addShipAtk = 0f; //增加的舰船攻击
	private float addShipDef = 0f; //增加的舰船防御
	private float addShipHealth = 0f; //增加的舰船生命
	private float addShipSpeed = 0f; //增加的舰船速度
	private float addShipLoad = 0f; //增加的舰船荷载

	private DockFormationInfo Formationinfo; //出兵舰队活的信息脚本
	private DockSelectShip SecetShip; //选择舰船脚本
	public GameObject EffectHong; //特效红
	public GameObject EffectHuang; //特效黄
	public GameObject EffectLv; //特效绿

	int GridId; //位置id
	int ShipId;
	/// <summary>
	/// Holds a ship id until AddAllShips rewrites it to that ship's grid index, which InitPosition
	/// then centers.
	/// </summary>
	int InitID;
	int Num;
	/// <summary>
	/// Set from the commander value; it is the upper bound for Num and the full scale of
	/// ChoiceSlider.
	/// </summary>
	int AllCanAdd; //所有最大值
	int troopNum; //部队数量
	int Commond; //指挥官等级
	string BlueText = "[478BB1]";
	string GreenText = "[7EC45C]";
	/// <summary>
	/// Smallest and largest unlocked ship ids, used by InitShipID to hide the arrow at either end.
	/// </summary>
	int Frist = 0;
	int Last = 0;
	float Speed = 0.04f;

	/// <summary>
	/// 初始化舰队界面
	/// </summary>
	public void InitShipNum (DockFormationInfo formationinfo, DockSelectShip info, int Shipid, int gridid, int commond) {
		Commond = commond;
		Formationinfo = formationinfo;
		Formationinfo.SelectShipNum = this;
		SecetShip = info;
		GridId = gridid;
		InitID = Shipid;
		AddAllShips ();
		// Centering is deferred by 0.1 s instead of running straight after the grid is asked to
		// reposition.
		Invoke ("InitPosition", 0.1f);
	}

	/// <summary>
	/// 添加全部的船
	/// </summary>
	void AddAllShips () {
		GameObject go = null;
		int index = 0;
		// Locked ids are skipped, so the index drifts from the id: with only ids 1, 2 and 4
		// unlocked, id 4 gets index 3.
		for (int i = 1; i <= 15; i++) {
			if (Game.BarrackMgr.GetIfUnlock (i)) {

				if (Frist == 0) {
					Frist = i;
				}
				Last = i;

				go = NGUITools.AddChild (uigrid.gameObject, Child);
				index++;
				// If the requested ship is locked, no match occurs and InitID keeps the id value,
				// so InitPosition centers whichever entry has that index, if any.
				if (InitID == i) {
					InitID = index;
				}
				Children.Add (index, go);
				UIDragScrollView dragscrollview = go.GetComponent<UIDragScrollView> ();
				dragscrollview.scrollView = scrowview;
				DockSelectShipList Shiplist = go.GetComponent<DockSelectShipList> ();
				ExlRow ShiplistExl = ExlDataMgr.Ship.GetRowById (i);
				Shiplist.InitSelectShipList (ShiplistExl, Formationinfo, SecetShip, GridId, Commond, this);
			}
		}
		scrowview.gameObject.SetActive (false);
		scrowview.gameObject.SetActive (true);
		uigrid.repositionNow = true;
	}

	/// <summary>
	/// Subscribed to the center-on-child finish event in OnEnable; the centered entry's ID feeds
	/// InitShipID.
	/// </summary>
	void CenTer () {
		InitShipID (CenterOnChild.centeredObject.GetComponent<DockSelectShipList> ().ID);
	}

	/// <summary>
	/// 初始化船id
	/// </summary>
	public void InitShipID (int Shipid) {
		// Returning on the same id keeps a centering that lands on the current ship from resetting
		// the chosen count.
		if (ShipId == Shipid) {
			return;
		}
		ShipId = Shipid;
		SetColor (Shipid);
		// One unlocked ship hides both arrows; the first and last ships hide only the arrow that
		// has no neighbour.
		if (Frist == Last) {
			LeftObj.SetActive (false);
			RightObj.SetActive (false);
		} else if (Shipid == Frist) {
			LeftObj.SetActive (false);
			RightObj.SetActive (true);
		} else if (Shipid == Last) {
			LeftObj.SetActive (true);
			RightObj.SetActive (false);
		} else {
			LeftObj.SetActive (true);
			RightObj.SetActive (true);
		}
		ExlRow exl = ExlDataMgr.Ship.GetRowById (Shipid);
		SetState (exl);
		troopNum = Formationinfo.GetAllNumByID (Shipid, GridId, false); //仓库部队数量
		// Num starts at the smaller of stock and commander limit: stock 120 with limit 50 gives
		// 50, stock 30 gives 30.
		AllCanAdd = Commond; //可用最大部队数量
		if (troopNum >= AllCanAdd) { //切换船时，出兵数量为可以出兵的最大量
			Num = AllCanAdd;
		} else { //数量时出兵的最大量
			Num = troopNum;
		}
		if (!Game.BarrackMgr.GetIfUnlock (Shipid)) { //如果未解锁
			SetBtn (false);
		} else {
			SetBtn (true);
		}
		SetNum ();
	}

	/// <summary>
	/// 设置颜色信息
	/// </summary>
	void SetColor (int Shipid) {
		// The id modulo 3 picks the theme: 2 is green, 1 is red, 0 is yellow with a brighter
		// yellow background. For example id 7 gives 1, the red theme.
		if (Shipid % 3 == 2) {
			TypeBg.spriteName = "TY-xunyangjiang_wenbendi";
			TypeGun.spriteName = "TY-xunyangjianpao";
			TypeLabel.color = Xunyang;
			IconBg.color = Xunyang;
			LeftLight.color = Xunyang;
			RightLight.color = Xunyang;
			EffectHong.gameObject.SetActive (false);
			EffectHuang.gameObject.SetActive (false);
			EffectLv.gameObject.SetActive (true);
		} else if (Shipid % 3 == 1) {
			TypeBg.spriteName = "TY-zhanliejiang_wenbendi";
			TypeGun.spriteName = "TY-zhanliejianpao";
			TypeLabel.color = Zhanlie;
			IconBg.color = Zhanlie;
			LeftLight.color = Zhanlie;
			RightLight.color = Zhanlie;
			EffectHong.gameObject.SetActive (true);
			EffectHuang.gameObject.SetActive (false);
			EffectLv.gameObject.SetActive (false);
		} else {
			TypeBg.spriteName = "TY-quzhujiang_wenbendi";
			TypeGun.spriteName = "TY-quzhujianpao";
			TypeLabel.color = Quzhu;
			IconBg.color = QuzhuBg;
			LeftLight.color = QuzhuBg;
			RightLight.color = QuzhuBg;
			EffectHong.gameObject.SetActive (false);
			EffectHuang.gameObject.SetActive (true);
			EffectLv.gameObject.SetActive (false);
		}
		// A locked ship keeps its type colour on the label but shows the icon background and side
		// lights in white.
		if (!Game.BarrackMgr.GetIfUnlock (Shipid)) {
			IconBg.color = Color.white;
			LeftLight.color = Color.white;
			RightLight.color = Color.white;
		}
	}
	/// <summary>
	/// 设置界面信息
	/// </summary>
	void SetState (ExlRow line) {
		if (line == null) {
			return;
		}
		Name.text = ExlDataMgr.GetTranslation (line.GetRowField (ExlField_Ship.ShipName).ToString ()); //舰船名称
		TypeLabel.text = ExlDataMgr.GetTranslation (line.GetRowField (ExlField_Ship.ShipTypeName).ToString ());
		// Must run first, because the addShip fields it fills are read by the ratio and label code
		// below.
		SetWeaponValue (line);
		int attack = (int)line.GetRowField (ExlField_Ship.Attack);
		int attackMax = (int)line.GetRowField (ExlField_Ship.Attack_Max);
		int defense = (int)line.GetRowField (ExlField_Ship.Defense);
		int defenseMax = (int)line.GetRowField (ExlField_Ship.Defense_Max);
		int health = (int)line.GetRowField (ExlField_Ship.Health);
		int healthMax = (int)line.GetRowField (ExlField_Ship.Health_Max);
		int speed = (int)line.GetRowField (ExlField_Ship.Speed);
		int speedMax = (int)line.GetRowField (ExlField_Ship.Speed_Max);
		int load = (int)line.GetRowField (ExlField_Ship.Load);
		int loadMax = (int)line.GetRowField (ExlField_Ship.Load_Max);
		// Example: attack 60 with maximum 100 gives 0.6; a bonus of 50 gives 0.5, clipped to 0.4
		// so the bar ends at 1.
		AttackValue = attack / (float)attackMax; //调谐值
		DefenceValue = defense / (float)defenseMax;
		BloodValue = health / (float)healthMax;
		SpeedValue = speed / (float)speedMax;
		LoadValue = load / (float)loadMax;
		AttackValue2 = addShipAtk / attackMax; //用变化值计算的攻击调谐值
		if (AttackValue + AttackValue2 > 1f) {
			AttackValue2 = 1f - AttackValue;
		}
		DefenceValue2 = addShipDef / defenseMax;
		if (DefenceValue + DefenceValue2 > 1f) {
			DefenceValue2 = 1f - DefenceValue;
		}
		BloodValue2 = addShipHealth / healthMax;
		if (BloodValue + BloodValue2 > 1f) {
			BloodValue2 = 1f - BloodValue;
		}
		SpeedValue2 = addShipSpeed / speedMax;
		if (SpeedValue + SpeedValue2 > 1f) {
			SpeedValue2 = 1f - SpeedValue;
		}
		LoadValue2 = addShipLoad / loadMax;
		if (LoadValue + LoadValue2 > 1f) {
			LoadValue2 = 1f - LoadValue;
		}
		// NGUI colour tags: base value in blue, then "[-]" ends that colour and the unclipped
		// bonus follows in green as "+N".
		if (addShipAtk > 0) {
			AttackLabel.text = BlueText + attack + "[-]" + GreenText + "+" + addShipAtk;
		} else {
			AttackLabel.text = BlueText + attack;
		}
		if (addShipDef > 0) {
			DefenceLabel.text = BlueText + defense + "[-]" + GreenText + "+" + addShipDef;
		} else {
			DefenceLabel.text = BlueText + defense;
		}
		if (addShipHealth > 0) {
			BloodLabel.text = BlueText + health + "[-]" + GreenText + "+" + addShipHealth;
		} else {
			BloodLabel.text = BlueText + health;
		}
		if (addShipSpeed > 0) {
			SpeedLabel.text = BlueText + speed + " " + ExlDataMgr.GetText (4901) + "[-]" + GreenText + "+" + addShipSpeed;
		} else {
			SpeedLabel.text = BlueText + speed + " " + ExlDataMgr.GetText (4901);
		}
		if (addShipLoad > 0) {
			LoadLabel.text = BlueText + load + " " + ExlDataMgr.GetText (4900) + "[-]" + GreenText + "+" + addShipLoad;
		} else {
			LoadLabel.text = BlueText + load + " " + ExlDataMgr.GetText (4900);
		}
		// A bar that reaches its maximum, including base equal to maximum with no bonus, switches
		// to the yellow sprite; otherwise it stays green.
		if (AttackValue2 + AttackValue >= 1) { //变化值 + 原本值 ＝ 上限值 数值颜色为黄色
			SpAttack.spriteName = "TY-shuxingtiao_huangse";
			AttackValue2 = 1 - AttackValue;
		} else {
			SpAttack.spriteName = "TY-shuxingtiao_lvse";
		}
		if (DefenceValue2 + DefenceValue >= 1) {
			SpDefence.spriteName = "TY-shuxingtiao_huangse";
			DefenceValue2 = 1 - DefenceValue;
		} else {
			SpDefence.spriteName = "TY-shuxingtiao_lvse";
		}
		if (BloodValue + BloodValue2 >= 1) {
			SpBlood.spriteName = "TY-shuxingtiao_huangse";
			BloodValue2 = 1 - BloodValue;
		} else {
			SpBlood.spriteName = "TY-shuxingtiao_lvse";
		}
		if (SpeedValue + SpeedValue2 >= 1) {
			SpSpeed.spriteName = "TY-shuxingtiao_huangse";
			SpeedValue2 = 1 - SpeedValue;
		} else {
			SpSpeed.spriteName = "TY-shuxingtiao_lvse";
		}
		if (LoadValue + LoadValue2 >= 1) {
			SpLoad.spriteName = "TY-shuxingtiao_huangse";
			LoadValue2 = 1 - LoadValue;
		} else {
			SpLoad.spriteName = "TY-shuxingtiao_lvse";
		}
		// Each bar gets the base fraction and the clipped bonus fraction along with its label.
		AttackSlider.Init (AttackValue, AttackValue2, AttackLabel);
		DefenceSlider.Init (DefenceValue, DefenceValue2, DefenceLabel);
		BloodSlider.Init (BloodValue, BloodValue2, BloodLabel);
		SpeedSlider.Init (SpeedValue, SpeedValue2, SpeedLabel);
		LoadSlider.Init (LoadValue, LoadValue2, LoadLabel);
	}

	/// <summary>
	/// Returns a boost total for stat index 1 to 5 (attack, defence, health, speed, load), choosing
	/// the boost family from ShipId modulo 3 as SetColor does; any other index returns 0.
	/// </summary>
	int GetAddOn (int index) {
		int on = 0;
		if (ShipId % 3 == 2) {
			if (index == 1) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.CC_ATTACK_ADD);
			}
			if (index == 2) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.CC_DEFENSE_ADD);
			}
			if (index == 3) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.CC_HP_ADD);
			}
			if (index == 4) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.CC_SPEED_ADD);
			}
			if (index == 5) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.CC_LOAD_ADD);
			}
		} else if (ShipId % 3 == 1) {
			if (index == 1) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.BB_ATTACK_ADD);
			}
			if (index == 2) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.BB_DEFENSE_ADD);
			}
			if (index == 3) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.BB_HP_ADD);
			}
			if (index == 4) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.BB_SPEED_ADD);
			}
			if (index == 5) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.BB_LOAD_ADD);
			}
		} else {
			if (index == 1) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.DD_ATTACK_ADD);
			}
			if (index == 2) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.DD_DEFENSE_ADD);
			}
			if (index == 3) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.DD_HP_ADD);
			}
			if (index == 4) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.DD_SPEED_ADD);
			}
			if (index == 5) {
				on = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue ((int)BoostsEnum.DD_LOAD_ADD);
			}
		}
		return on;
	}

	/// <summary>
	/// ShipWeaponID is a comma-separated list; only lists of one to three entries are parsed, so
	/// any longer list leaves all three ids at 0. int.Parse throws on a non-numeric entry.
	/// </summary>
	public void SetWeaponValue (ExlRow line) {
		if (line == null) {
			return;
		}
		string[] wps = line.GetRowField (ExlField_Ship.ShipWeaponID).ToString ().Split (',');
		int len = wps.Length;
		// The bonuses are reset here because SetAddAttribute only adds to them; without this,
		// switching ships would stack bonuses.
		addShipAtk = 0f;
		addShipDef = 0f;
		addShipHealth = 0f;
		addShipLoad = 0f;
		addShipSpeed = 0f;
		int weaponId1 = 0;
		int weaponId2 = 0;
		int weaponId3 = 0;

		if (len == 1) {
			weaponId1 = int.Parse (wps [0]);
		}
		if (len == 2) {
			weaponId1 = int.Parse (wps [0]);
			weaponId2 = int.Parse (wps [1]);
		}
		if (len == 3) {
			weaponId1 = int.Parse (wps [0]);
			weaponId2 = int.Parse (wps [1]);
			weaponId3 = int.Parse (wps [2]);
		}

		// Ids the WarshipAcademyMgr does not contain become 0, which SetAddAttribute skips.
		if (!Game.WarshipAcademyMgr.ContainsWeaponById (weaponId1)) {
			weaponId1 = 0;
		}
		if (!Game.WarshipAcademyMgr.ContainsWeaponById (weaponId2)) {
			weaponId2 = 0;
		}
		if (!Game.WarshipAcademyMgr.ContainsWeaponById (weaponId3)) {
			weaponId3 = 0;
		}

		SetAddAttribute (weaponId1);
		SetAddAttribute (weaponId2);
		SetAddAttribute (weaponId3);
	}

	/// <summary>
	/// Each weapon row carries five attribute id/value pairs; every value is parsed with
	/// float.Parse even when its id turns out to be ignored.
	/// </summary>
	private void SetAddAttribute (int weaponId) {
		if (weaponId <= 0) {
			return;
		}
		ExlRow exl = ExlDataMgr.ShipWeapon.GetRowById (weaponId);
		if (exl == null) {
			return;
		}
		SetAddAtrributeValue (exl.GetRowField (ExlField_ShipWeapon.AttributeId_1).ToString (), float.Parse (exl.GetRowField (ExlField_ShipWeapon.AttributeNum_1).ToString ()));
		SetAddAtrributeValue (exl.GetRowField (ExlField_ShipWeapon.AttributeId_2).ToString (), float.Parse (exl.GetRowField (ExlField_ShipWeapon.AttributeNum_2).ToString ()));
		SetAddAtrributeValue (exl.GetRowField (ExlField_ShipWeapon.AttributeId_3).ToString (), float.Parse (exl.GetRowField (ExlField_ShipWeapon.AttributeNum_3).ToString ()));
		SetAddAtrributeValue (exl.GetRowField (ExlField_ShipWeapon.AttributeId_4).ToString (), float.Parse (exl.GetRowField (ExlField_ShipWeapon.AttributeNum_4).ToString ()));
		SetAddAtrributeValue (exl.GetRowField (ExlField_ShipWeapon.AttributeId_5).ToString (), float.Parse (exl.GetRowField (ExlField_ShipWeapon.AttributeNum_5).ToString ()));
	}

	/// <summary>
	/// Codes "1" to "5" add to attack, defence, health, speed and load; empty, "-1", "0" or any
	/// other code adds nothing.
	/// </summary>
	private void SetAddAtrributeValue (string attType, float addValue) {
		if (string.IsNullOrEmpty (attType) || attType == "-1" || attType == "0") {
			return;
		}
		if (attType == "1") {
			addShipAtk += addValue;
		} else if (attType == "2") {
			addShipDef += addValue;
		} else if (attType == "3") {
			addShipHealth += addValue;
		} else if (attType == "4") {
			addShipSpeed += addValue;
		} else if (attType == "5") {
			addShipLoad += addValue;
		}
	}
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void ClickClose () {
		WorldUIMain.Instance.CloseWindowsBase (null);
		Effect.SetActive (false);
	}

	/// <summary>
	/// 滑动
	/// </summary>
	public void SliderChange () {
		// Example: slider at 0.5 with a limit of 50 gives 25. A count above the stock goes through
		// SetNum, which clamps it and moves the slider back.
		Num = Mathf.RoundToInt (ChoiceSlider.value * AllCanAdd); //按照滑动的百分比选择数量
		if (Num > troopNum) { //比较选择的数量和剩余部队的数量
			SetNum ();
			return;
		}
		ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString (Num);
		TroopNum.text = GameCoinUtil.ToQianFenHaoString (troopNum - Num);
	}

	/// <summary>
	/// 单机加号
	/// </summary>
	public void ClickAddBtn () {
		// No bound check here; SetNum clamps the new value.
		Num++;
		SetNum ();
	}

	/// <summary>
	/// 单机减号
	/// </summary>
	public void ClickCutBtn () {
		Num--;
		SetNum ();
	}

	/// <summary>
	/// 设置数量
	/// </summary>
	void SetNum () {
		// Clamps in order to zero, then the commander limit, then stock. With stock 30 and limit
		// 50, a count of 45 becomes 30 and the slider is set to 30/50 = 0.6.
		if (Num <= 0) { //数量不能小于0
			Num = 0;
		}
		if (Num > AllCanAdd) { //数量到达出兵的最大量
			Num = AllCanAdd;
		}
		if (Num > troopNum) { //数量到达部队的最大数量
			Num = troopNum;
		}
		ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString (Num);
		TroopNum.text = GameCoinUtil.ToQianFenHaoString (troopNum - Num);
		// A zero limit would divide by zero, so the slider is shown full instead.
		if (AllCanAdd != 0) {
			ChoiceSlider.value = (float)Num / AllCanAdd;
		} else {
			ChoiceSlider.value = 1f;
		}
	}

	/// <summary>
	/// 确定
	/// </summary>
	public void ClickOK () {
		// Sends the slot, the centered ship id and the clamped count, then lets the formation
		// finish the add.
		Formationinfo.AddShipList (GridId, ShipId, Num, true);
		Formationinfo.ClickAddOK ();
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void CloseAllTwoPanel () {
		// The close call is made twice.
		WorldUIMain.Instance.CloseWindowsBase (null);
		WorldUIMain.Instance.CloseWindowsBase (null);
	}

	public void ClickLeft () {
		// If nothing is centered, GetIndex returns -100, so neither neighbour key exists and
		// nothing moves; the same applies at the ends of the list.
		int Key = GetIndex ();
		if (Children.ContainsKey (Key - 1)) {
			CenterOnChild.CenterOn (Children [Key - 1].transform);
		}
	}

	public void ClickRight () {
		int Key = GetIndex ();
		if (Children.ContainsKey (Key + 1)) {
			CenterOnChild.CenterOn (Children [Key + 1].transform);
		}
	}

	private int GetIndex () {
		// Scans 0 through childCount inclusive; -100 is the not-found value, chosen so that adding
		// or subtracting 1 never hits a real key.
		for (int i = 0; i <= uigrid.transform.childCount; i++) {
			if (Children.ContainsKey (i)) {
				if (Children [i] == CenterOnChild.centeredObject) {
					return i;
				}
			}
		}
		return -100;
	}

	private void Awake () {
		// The prefab has to be loaded here, before InitShipNum runs AddAllShips, which clones it.
		Child = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/Dock/DockSelectShipList", false, true, true);
		Effect.SetActive (false);
	}

	private void Start () {
		// The effect hidden in Awake is shown 0.8 s after Start.
		Invoke ("ShowEffect", 0.8f);
	}

	private void ShowEffect () {
		Effect.SetActive (true);
	}

	void InitPosition () {
		InitPosition (InitID);
	}

	private void InitPosition (int index) {
		if (Children.ContainsKey (index)) {
			CenterOnChild.CenterOn (Children [index].transform);
		}
	}

	private void OnEnable () {
		// Paired with the removal in OnDisable so that CenTer is registered once and not called on
		// a disabled panel.
		CenterOnChild.onFinished += CenTer;
	}

	private void OnDisable () {
		CenterOnChild.onFinished -= CenTer;
	}

	private void SetBtn (bool temp) {
		// OK is enabled only for an unlocked ship while the formation's State is not 0, 4 or 5;
		// the button label turns blue or grey to match.
		if (temp && Formationinfo.State != 0 && Formationinfo.State != 4 && Formationinfo.State != 5) {
			OKBtn.isEnabled = true;
			OKBtn.gameObject.GetComponentInChildren<UILabel> ().color = Blue;
		} else {
			OKBtn.isEnabled = false;
			OKBtn.gameObject.GetComponentInChildren<UILabel> ().color = Color.gray;
		}
	}

}
