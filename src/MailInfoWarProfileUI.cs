/*
 * Builds the war profile comparison panel from two key/value lists, mine and the enemy's.
 * AddToProfileList merges them into tempPrfileList with one WarProfileInfo per id. Ten ids are
 * folded into four group rows (201, 202, 101, 102), whose per-part values are also kept in
 * tempAllPrfileList. The rows are sorted by RoleBoosts rank and four configured type 2 rows are
 * appended. Init shows each row with a nonzero side through pooled MailInfoWarProfileList objects,
 * and clicking an underlined value opens MailAllProfileShowPanel with that group's breakdown.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// Plain data for one comparison row. Type defaults to 1, meaning ProfildId is looked up in the
/// RoleBoosts table; type 2 rows carry Describe and DesStr as translation keys instead.
/// </summary>
public class WarProfileInfo
{
	private int _profildId;
	private int _myValue;
	private int _enemyValue;
	private int _type = 1;
	private string _Describe;
	private string _DesStr;
	
	public int ProfildId{
		get{
			return _profildId;
		}
		set{
			_profildId = value;
		}
	}
	
	public int MyValue{
		get{
			return _myValue;
		}
		set{
			_myValue = value;
		}
	}

	public int EnemyValue{
		get{
			return _enemyValue;
		}
		set{
			_enemyValue = value;
		}
	}

	public int Type{
		get{
			return _type;
		}
		set{
			_type = value;
		}
	}

	public string Describe{
		get{
			return _Describe;
		}
		set{
			_Describe=value;
		}
	}

	public string DesStr{
		get{
			return _DesStr;
		}
		set{
			_DesStr=value;
		}
	}
}

/// <summary>
/// Breakdown of one group row: which part ids were seen and each side's value for each part, next
/// to the summed MyValue and EnemyValue inherited from the base class.
/// </summary>
public class AllWarProfileInfo : WarProfileInfo
{
	private int attacksProfileId = 0;
	public int AttacksProfileId{
		get{
			return attacksProfileId;
		}
		set{
			attacksProfileId=value;
		}
	}

	private int massProfileId = 0;
	public int MassProfileId{
		get{
			return massProfileId;
		}
		set{
			massProfileId=value;
		}
	}

	private int allProfileId = 0;
	public int AllProfileId{
		get{
			return allProfileId;
		}
		set{
			allProfileId=value;
		}
	}

	private int implosion = 0;
	public int Implosion{
		get{
			return implosion;
		}
		set{
			implosion=value;
		}
	}

	private int _myAttacksValue;
	public int MyAttacksValue{
		get{
			return _myAttacksValue;
		}
		set{
			_myAttacksValue=value;
		}
	}
	
	private int _enemyAttacksValue;
	public int EnemyAttacksValue{
		get{
			return _enemyAttacksValue;
		}
		set{
			_enemyAttacksValue=value;
		}
	}
	
	private int _myMassValue;
	public int MyMassValue{
		get{
			return _myMassValue;
		}
		set{
			_myMassValue=value;
		}
	}
	
	private int _enemyMassValue;
	public int EnemyMassValue{
		get{
			return _enemyMassValue;
		}
		set{
			_enemyMassValue=value;
		}
	}
	
	private int _myAllValue;
	public int MyAllValue{
		get{
			return _myAllValue;
		}
		set{
			_myAllValue=value;
		}
	}
	
	private int _enemyAllValue;
	public int EnemyAllValue{
		get{
			return _enemyAllValue;
		}
		set{
			_enemyAllValue=value;
		}
	}

	private int _myImplosion;
	public int MyImplosion{
		get{
			return _myImplosion;
		}
		set{
			_myImplosion=value;
		}
	}
	
	private int _EnemyImplosion;
	public int EnemyImplosion{
		get{
			return _EnemyImplosion;
		}
		set{
			_EnemyImplosion=value;
		}
	}
}

public class MailInfoWarProfileUI : ComponentBase {
	public UITable ListParent;
	private GameObject warProfileList;
	public GameObject PosNull;
	/// <summary>
	/// Set in Awake to the most recently woken instance and read through GetInstance.
	/// </summary>
	private static MailInfoWarProfileUI instance;
	private ExlRow line;

	/// <summary>
	/// Rebuilt on each Init by AddToProfileList, with one row per id to display.
	/// </summary>
	private List<WarProfileInfo> tempPrfileList = new List<WarProfileInfo>();
	/// <summary>
	/// Holds one entry per group id (201, 202, 101, 102) that appeared in either input, together
	/// with its part breakdown.
	/// </summary>
	private List<AllWarProfileInfo> tempAllPrfileList = new List<AllWarProfileInfo>();

	private MailInfoWarProfileUI(){
	}

	/// <summary>
	/// Pool of created rows; an inactive entry counts as free.
	/// </summary>
	List<MailInfoWarProfileList> totalPro = new List<MailInfoWarProfileList>();
	void Awake()
	{
		warProfileList = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/Mail/MailInfoWarProfileList");
		instance = this;
		SetPosNull (PosNull);
	}

	public void Init(List<PBIntKeyValue> myProfile, List<PBIntKeyValue> enemyProfile){
		AddToProfileList (myProfile, enemyProfile);

		int count = 0;

		if(tempPrfileList == null)
			return;
		// Hiding every child first frees all pooled rows, so GetFreeProfileList can reuse them and
		// rows left over from an earlier Init stay hidden.
		for (int i = 0; i < ListParent.transform.childCount; i++) {
			ListParent.transform.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = 0; i < tempPrfileList.Count; i ++) {
			if(warProfileList == null){
				warProfileList = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/Mail/MailInfoWarProfileList");
			}

			if(tempPrfileList[i]!= null){
				// Rows with both sides at zero are not shown; the type 2 config rows are skipped
				// only when their config value is 0.
				if(tempPrfileList[i].MyValue!=0 || tempPrfileList[i].EnemyValue!=0){
					if(tempPrfileList[i].ProfildId == 340 || tempPrfileList[i].ProfildId == 341 )
						continue;

					MailInfoWarProfileList MIWPL = GetFreeProfileList ();
					MIWPL.gameObject.name = "profile" + count;
					MIWPL.InitList (tempPrfileList[i], count, this.ClickMyAllValue, this.ClickEnemyAllValue);
					count ++;
				}
			}
		}
		// Reposition lays out the active rows. ResetPosition expects a UIScrollView on
		// ListParent's parent and scrolls back to the start.
		ListParent.Reposition();

		ListParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition ();
	}


	/// <summary>
	/// Returns the first pooled row whose own active flag is off and reactivates it. Otherwise it
	/// instantiates the prefab under ListParent and adds the new row to the pool.
	/// </summary>
	MailInfoWarProfileList GetFreeProfileList(){
		for (int i = 0; i < totalPro.Count; ++i) {
			if (totalPro[i] != null && !totalPro[i].gameObject.activeSelf) {
				totalPro[i].gameObject.SetActive(true);
				return totalPro[i];
			}
		}
		GameObject obj = NGUITools.AddChild (ListParent.gameObject, warProfileList);
		MailInfoWarProfileList mail = obj.GetComponent<MailInfoWarProfileList> ();
		totalPro.Add (mail);
		return mail;
	}

	/// <summary>
	/// Both lists are cleared rather than replaced, so if either is null the method returns without
	/// building anything.
	/// </summary>
	private void AddToProfileList(List<PBIntKeyValue> myProfile, List<PBIntKeyValue> enemyProfile){
		if(tempPrfileList == null)
			return;
		if (tempPrfileList.Count > 0) {
			tempPrfileList.Clear ();
		}

		if (tempAllPrfileList == null)
			return;
		if (tempAllPrfileList.Count > 0) {
			tempAllPrfileList.Clear();
		}

		for (int i = 0; i < myProfile.Count; i ++) {
			bool idIsHave = false;
			// Ids in the group set below are summed into a group row. Any other id creates a new
			// row, or, if an earlier entry already made one, overwrites that side's value through
			// SetTempProfileList.
			if (isHaveIdInProfileList (myProfile [i].key)) {
				idIsHave = true;
			}

			int tempProfileId = myProfile [i].key;
			// Ids 201, 301, 305 and 340 go to group 201, and 202, 302, 306 and 341 go to group
			// 202; 101 and 102 each form their own group.
			if (tempProfileId == 201
			    || tempProfileId == 301
			    || tempProfileId == 305
			    || tempProfileId == 340
			    || tempProfileId == 202
			    || tempProfileId == 302
			    || tempProfileId == 306
			    || tempProfileId == 341
			    || tempProfileId == 101
			    || tempProfileId == 102)
			{
				MyTotalAttribute(myProfile[i].key,myProfile[i].value);
			}
			else if (!idIsHave) {
				WarProfileInfo temp = new WarProfileInfo ();
				temp.ProfildId = myProfile [i].key;
				temp.MyValue = myProfile [i].value;
				temp.EnemyValue = 0;
				tempPrfileList.Add (temp);
			} else {
				SetTempProfileList(myProfile[i].key,1,myProfile[i].value);
			}
		}
		// The enemy pass mirrors the first and runs after it, so an id seen on both sides ends up
		// in one row: my 7=10 followed by enemy 7=4 gives MyValue 10 and EnemyValue 4.
		for (int i = 0; i < enemyProfile.Count; i ++) {
			bool idIsHave = false;
			if (isHaveIdInProfileList (enemyProfile [i].key)) {
				idIsHave = true;
			}

			int tempProfileId = enemyProfile [i].key;
			if (tempProfileId == 201
			    || tempProfileId == 301
			    || tempProfileId == 305
			    || tempProfileId == 340
			    || tempProfileId == 202
			    || tempProfileId == 302
			    || tempProfileId == 306
			    || tempProfileId == 341
			    || tempProfileId == 101
			    || tempProfileId == 102)
			{
				EnemyTotalAttribute(enemyProfile[i].key,enemyProfile[i].value);
			}
			else if (!idIsHave) {
				WarProfileInfo temp = new WarProfileInfo ();
				temp.ProfildId = enemyProfile [i].key;
				temp.MyValue = 0;
				temp.EnemyValue = enemyProfile [i].value;
				tempPrfileList.Add (temp);
			} else {
				SetTempProfileList(enemyProfile[i].key,2,enemyProfile[i].value);
			}
		}

		//排序
		tempPrfileList.Sort (SortPrfileList);


		// This runs after sorting, so the four config rows always end the list in the order they
		// are added.
		AddAtrForProfile ();
	}


	/// <summary>
	/// Appends four type 2 rows, ids 996 to 999. Their names and descriptions come from CVData row
	/// 10001, and their values, equal on both sides, come from GameConfig entry 197: Arg1 for 996
	/// and 998, Arg2 for 997 and 999. If the row is missing, no rows are added; int.Parse throws if
	/// an argument is not integer text.
	/// </summary>
	private void AddAtrForProfile(){
		line = ExlDataMgr.CVData.GetRowById (10001);
		if (line == null)
			return;

		if(tempPrfileList == null)
			tempPrfileList = new List<WarProfileInfo>();

		WarProfileInfo tempPrePrOne = new WarProfileInfo ();
		tempPrePrOne.Type = 2;
		tempPrePrOne.Describe = line.GetRowField(ExlField_CVData.Plane_Profile_1).ToString();
		tempPrePrOne.MyValue = int.Parse(ExlField_GameConfig.GetArg1(197));
		tempPrePrOne.EnemyValue = int.Parse(ExlField_GameConfig.GetArg1(197));
		tempPrePrOne.DesStr = line.GetRowField(ExlField_CVData.Plane_Profile_Des_1).ToString();
		tempPrePrOne.ProfildId = 996;
		tempPrfileList.Add (tempPrePrOne);

		WarProfileInfo tempPrePrTwo = new WarProfileInfo ();
		tempPrePrTwo.Type=2;
		tempPrePrTwo.Describe=line.GetRowField(ExlField_CVData.Plane_Profile_2).ToString();
		tempPrePrTwo.MyValue = int.Parse(ExlField_GameConfig.GetArg2(197));
		tempPrePrTwo.EnemyValue = int.Parse(ExlField_GameConfig.GetArg2(197));
		tempPrePrTwo.ProfildId = 997;
		tempPrePrTwo.DesStr=line.GetRowField(ExlField_CVData.Plane_Profile_Des_2).ToString();
		tempPrfileList.Add (tempPrePrTwo);

		WarProfileInfo tempPrePrThree = new WarProfileInfo ();
		tempPrePrThree.Type=2;
		tempPrePrThree.Describe=line.GetRowField(ExlField_CVData.Ship_Profile_1).ToString();
		tempPrePrThree.MyValue = int.Parse(ExlField_GameConfig.GetArg1(197));
		tempPrePrThree.EnemyValue = int.Parse(ExlField_GameConfig.GetArg1(197));
		tempPrePrThree.ProfildId = 998;
		tempPrePrThree.DesStr=line.GetRowField(ExlField_CVData.Ship_Profile_Des_1).ToString();
		tempPrfileList.Add (tempPrePrThree);

		WarProfileInfo tempPrePrFour = new WarProfileInfo ();
		tempPrePrFour.Type=2;
		tempPrePrFour.Describe=line.GetRowField(ExlField_CVData.Ship_Profile_2).ToString();
		tempPrePrFour.MyValue = int.Parse(ExlField_GameConfig.GetArg2(197));
		tempPrePrFour.EnemyValue = int.Parse(ExlField_GameConfig.GetArg2(197));
		tempPrePrFour.ProfildId = 999;
		tempPrePrFour.DesStr=line.GetRowField(ExlField_CVData.Ship_Profile_Des_2).ToString();
		tempPrfileList.Add (tempPrePrFour);
	}


	/// <summary>
	/// Tries the enemy value against each of the four groups. At most one matches, because the
	/// groups' id sets don't overlap and no filtered id equals -1.
	/// </summary>
	private void EnemyTotalAttribute(int enemyProfileID,int enemyProfileValue){

		SetEnemyTotalAttribute (enemyProfileID, enemyProfileValue, 201, 201, 301, 305, 340);

		SetEnemyTotalAttribute (enemyProfileID, enemyProfileValue, 202, 202, 302, 306,341);

		SetEnemyTotalAttribute (enemyProfileID, enemyProfileValue, 101, 101, -1, -1, -1);

		SetEnemyTotalAttribute (enemyProfileID, enemyProfileValue, 102, 102, -1, -1, -1);
	}


	/// <summary>
	/// Same dispatch as EnemyTotalAttribute, applied to my values.
	/// </summary>
	private void MyTotalAttribute(int myProfileID,int myProfileValue){

		SetMyTotalAttribute (myProfileID, myProfileValue, 201, 201, 301, 305, 340);

		SetMyTotalAttribute (myProfileID, myProfileValue, 202, 202, 302, 306,341);

		SetMyTotalAttribute (myProfileID, myProfileValue, 101, 101, -1, -1, -1);

		SetMyTotalAttribute (myProfileID, myProfileValue, 102, 102, -1, -1, -1);
	}

	/// <summary>
	/// If myProfileID is one of the group's part ids, the value is added to the group's row in
	/// tempPrfileList (creating the row if absent) and to the group's entry in tempAllPrfileList.
	/// The id and value are also stored in the matching part slot. Part slots are assigned, not
	/// added, so a repeated part id keeps only its last value while the total keeps summing. For
	/// group 201, my 201=100 followed by 301=50 gives MyValue 150, MyAttacksValue 100 and
	/// MyMassValue 50.
	/// </summary>
	private void SetMyTotalAttribute(int myProfileID,int myProfileValue
	                                 ,int profileId
	                                 ,int attacksId,int massId,int allId,int implosionId){
		if (myProfileID == attacksId
		    || myProfileID == massId
		    || myProfileID == allId
		    || myProfileID == implosionId
		    ) {

			// If no row exists yet, this loop adds nothing and the block below creates the row
			// with the value, so the value is counted once.
			for(int i = 0; i < tempPrfileList.Count; i++){
				if(tempPrfileList[i].ProfildId == profileId){
					tempPrfileList[i].MyValue += myProfileValue;
				}
			}
			
			if (!isHaveIdInProfileList (profileId)) {
				WarProfileInfo temp = new WarProfileInfo ();
				temp.ProfildId = profileId;
				temp.MyValue = myProfileValue;
				temp.EnemyValue = 0;
				tempPrfileList.Add (temp);
			}


			//一个属性的攻击力／防御／穿透等都一起放在这个
			bool allIsHave = false;
			for (int i = 0; i < tempAllPrfileList.Count; i ++) {
				//总属性已经有此ID
				if(tempAllPrfileList[i].ProfildId == profileId){
					tempAllPrfileList[i].MyValue += myProfileValue;
					
					// AttacksId equals profileId in every call, so the group's own id lands in the
					// attacks slot.
					if(myProfileID == attacksId){
						tempAllPrfileList[i].AttacksProfileId = myProfileID;
						tempAllPrfileList[i].MyAttacksValue = myProfileValue;
					}else if(myProfileID == massId){
						tempAllPrfileList[i].MassProfileId = myProfileID;
						tempAllPrfileList[i].MyMassValue = myProfileValue;
					}else if(myProfileID == allId){
						tempAllPrfileList[i].AllProfileId = myProfileID;
						tempAllPrfileList[i].MyAllValue = myProfileValue;
					}else if(myProfileID == implosionId){
						tempAllPrfileList[i].Implosion = myProfileID;
						tempAllPrfileList[i].MyImplosion = myProfileValue;
					}
					allIsHave = true;
					break;
				}
			}
			if(!allIsHave){
				AllWarProfileInfo temp = new AllWarProfileInfo ();
				temp.ProfildId = profileId;
				temp.MyValue += myProfileValue;
				if(myProfileID == attacksId){
					temp.AttacksProfileId = myProfileID;
					temp.MyAttacksValue = myProfileValue;
				}else if(myProfileID == massId){
					temp.MassProfileId = myProfileID;
					temp.MyMassValue = myProfileValue;
				}else if(myProfileID == allId){
					temp.AllProfileId = myProfileID;
					temp.MyAllValue = myProfileValue;
				}else if(myProfileID == implosionId){
					temp.Implosion = myProfileID;
					temp.MyImplosion = myProfileValue;
				}

				tempAllPrfileList.Add(temp);
			}
		}
	}

	/// <summary>
	/// Enemy-side twin of SetMyTotalAttribute: the same matching, summing and part slots, but
	/// writing EnemyValue and the Enemy part fields.
	/// </summary>
	private void SetEnemyTotalAttribute(int enemyProfileID,int enemyProfileValue
	                                    ,int profileId
	                                    ,int attacksId,int massId,int allId,int implosionId){
		if (enemyProfileID == attacksId
		    || enemyProfileID == massId
		    || enemyProfileID == allId
		    || enemyProfileID == implosionId
		    ) {
			
			for(int i = 0; i < tempPrfileList.Count; i++){
				if(tempPrfileList[i].ProfildId == profileId){
					tempPrfileList[i].EnemyValue += enemyProfileValue;
				}
			}
			
			if (!isHaveIdInProfileList (profileId)) {
				WarProfileInfo temp = new WarProfileInfo ();
				temp.ProfildId = profileId;
				temp.EnemyValue = enemyProfileValue;
				temp.MyValue = 0;
				tempPrfileList.Add (temp);
			}

			bool allIsHave = false;
			for (int i = 0; i < tempAllPrfileList.Count; i ++) {
				//总属性已经有此ID
				if(tempAllPrfileList[i].ProfildId == profileId){
					tempAllPrfileList[i].EnemyValue += enemyProfileValue;
					
					if(enemyProfileID == attacksId){
						tempAllPrfileList[i].AttacksProfileId = enemyProfileID;
						tempAllPrfileList[i].EnemyAttacksValue = enemyProfileValue;
					}else if(enemyProfileID == massId){
						tempAllPrfileList[i].MassProfileId = enemyProfileID;
						tempAllPrfileList[i].EnemyMassValue = enemyProfileValue;
					}else if(enemyProfileID == allId){
						tempAllPrfileList[i].AllProfileId = enemyProfileID;
						tempAllPrfileList[i].EnemyAllValue = enemyProfileValue;
					}else if(enemyProfileID == implosionId){
						tempAllPrfileList[i].Implosion = enemyProfileID;
						tempAllPrfileList[i].EnemyImplosion = enemyProfileValue;
					}
					allIsHave = true;
					break;
				}
			}
			if(!allIsHave){
				AllWarProfileInfo temp = new AllWarProfileInfo ();
				temp.ProfildId = profileId;
				temp.EnemyValue += enemyProfileValue;
				if(enemyProfileID == attacksId){
					temp.AttacksProfileId = enemyProfileID;
					temp.EnemyAttacksValue = enemyProfileValue;
				}else if(enemyProfileID == massId){
					temp.MassProfileId = enemyProfileID;
					temp.EnemyMassValue = enemyProfileValue;
				}else if(enemyProfileID == allId){
					temp.AllProfileId = enemyProfileID;
					temp.EnemyAllValue = enemyProfileValue;
				}else if(enemyProfileID == implosionId){
					temp.Implosion = enemyProfileID;
					temp.EnemyImplosion = enemyProfileValue;
				}

				tempAllPrfileList.Add(temp);
			}
		}
	}

	//ranks
	private int SortPrfileList(WarProfileInfo a, WarProfileInfo b){
		// Rows sort by ascending rank from the RoleBoosts table, and equal ranks compare as 0.
		// List.Sort is not stable, so rows with equal rank may come out in any order.
		int ranksA = ExlField_RoleBoosts.GetRankById (a.ProfildId);
		int ranksB = ExlField_RoleBoosts.GetRankById (b.ProfildId);


		if (ranksA > ranksB) {
			return 1;
		} else if (ranksA < ranksB) {
			return -1;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Linear search of tempPrfileList for a row with this id; a null list counts as not found.
	/// </summary>
	private bool isHaveIdInProfileList(int id){
		if(tempPrfileList == null)
			return false;
		for (int i = 0; i < tempPrfileList.Count; i ++) {
			if(tempPrfileList[i].ProfildId == id){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Type 1 overwrites MyValue and type 2 overwrites EnemyValue of the first row with this id.
	/// Any other type, or an id with no row, changes nothing.
	/// </summary>
	private void SetTempProfileList(int id,int type,int value){
		for (int i = 0; i < tempPrfileList.Count; i ++) {
			if(tempPrfileList[i].ProfildId == id){
				if(type == 1){
					tempPrfileList[i].MyValue = value;
				}else if(type == 2){
					tempPrfileList[i].EnemyValue = value;
				}
				break;
			}
		}
	}



	#region Events
	public void OnClickClose(){
		WorldUIMain.Instance.CloseWindowsBase ();
	}

	public void SetPosNull(GameObject posGo){
		PosNull = posGo;
	}
	#endregion

	public static MailInfoWarProfileUI GetInstance{
		get{
			return instance;
		}
		set{
			instance = value;
		}
	}

	/// <summary>
	/// Opens MailAllProfileShowPanel for the group with a matching id and passes 0 to show my side;
	/// ClickEnemyAllValue does the same with 1. Each group id occurs once in tempAllPrfileList, so
	/// at most one panel opens per click.
	/// </summary>
	public void ClickMyAllValue(int profileId){
		if(tempAllPrfileList == null)
			return;
		for (int i = 0; i < tempAllPrfileList.Count; i ++) {
			if(tempAllPrfileList[i].ProfildId == profileId){
				ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Mail/MailAllProfileShowPanel");

				// The cast throws if the opened window is not a MailAllProfileShowPanel.
				MailAllProfileShowPanel warShow = (MailAllProfileShowPanel)window;

				warShow.InitList(tempAllPrfileList[i],0);
			}
		}
	}

	public void ClickEnemyAllValue(int profileId){
		if(tempAllPrfileList == null)
			return;
		for (int i = 0; i < tempAllPrfileList.Count; i ++) {
			if(tempAllPrfileList[i].ProfildId == profileId){
				ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Mail/MailAllProfileShowPanel");
				
				MailAllProfileShowPanel warShow = (MailAllProfileShowPanel)window;
				
				warShow.InitList(tempAllPrfileList[i],1);
			}
		}
	}
}
