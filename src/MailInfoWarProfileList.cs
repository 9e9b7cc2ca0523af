/*
 * Displays one comparison row of a war profile: a name, my value and the enemy's value, colored by
 * which side is higher. Type 1 rows take their name and value format from the RoleBoosts table,
 * and type 2 rows use translated text. For ids 201, 202, 101 and 102 the values are underlined and
 * their colliders enabled. Clicking either value then calls back with profileId, so the owner can
 * open the breakdown.
 */
using UnityEngine;
using net_pb;

public class MailInfoWarProfileList : MonoBehaviour {
	public UILabel ProfileTypeName;
	public UILabel MyProfileLab;
	public UILabel EnemyProfileLab;
	private int profileId;

	private ClickMyAllValue onClickMyAllValue;
	private ClickEnemyAllValue onClickEnemyAllValue;

	void Start () {

	}

	private int valueType = -1;
	private string str = string.Empty;
	public void InitList(WarProfileInfo info,int index,ClickMyAllValue clickMyAllValue,ClickEnemyAllValue clickEnemyAllValue){
		//textColor用来控制值和敌军值相差情况
		if (info.ProfildId == 0) {
			// Rows with id 0 return before anything is set, so the labels keep whatever text they
			// showed before.
			return;
		}
		if(info.Type == 1){
			profileId = info.ProfildId;
			onClickMyAllValue = clickMyAllValue;
			onClickEnemyAllValue = clickEnemyAllValue;
			ProfileTypeName.text = ExlField_RoleBoosts.GetBoostsName(info.ProfildId);

			valueType = ExlField_RoleBoosts.GetValueType(info.ProfildId);
			// Value type 0 shows a grouped count. Type 1 treats the value as parts of 10000, so
			// 2500 shows as 25%. Any other type leaves the value labels unchanged.
			if(valueType == 0){
				MyProfileLab.text = GameCoinUtil.ToQianFenHaoString(info.MyValue);
				EnemyProfileLab.text = GameCoinUtil.ToQianFenHaoString(info.EnemyValue);
			}else if(valueType == 1){
				MyProfileLab.text = info.MyValue * 1.0f / 10000.0f * 100 + "%";
				EnemyProfileLab.text = info.EnemyValue * 1.0f / 10000.0f * 100 + "%";
			}

			//下划线
			if(profileId == 201  
			   || profileId == 202  
			   || profileId == 101 
			   || profileId == 102){
				string tempMy = MyProfileLab.text;
				string tempEnemy = EnemyProfileLab.text;
				MyProfileLab.text = "[u]" + tempMy + "[-]";
				EnemyProfileLab.text = "[u]" + tempEnemy+ "[-]";
				MyProfileLab.GetComponent<BoxCollider>().enabled = true;
				EnemyProfileLab.GetComponent<BoxCollider>().enabled = true;
			}else{
				MyProfileLab.GetComponent<BoxCollider>().enabled = false;
				EnemyProfileLab.GetComponent<BoxCollider>().enabled = false;
			}


			str = ExlDataMgr.GetTranslation(ExlField_RoleBoosts.GetBoostsInfoByBosstId(info.ProfildId));

		}else if(info.Type == 2){
			ProfileTypeName.text = ExlDataMgr.GetTranslation(info.Describe);
			str = ExlDataMgr.GetTranslation(info.DesStr);
			MyProfileLab.text = GameCoinUtil.ToQianFenHaoString(info.MyValue);
			EnemyProfileLab.text = GameCoinUtil.ToQianFenHaoString(info.EnemyValue);
			MyProfileLab.GetComponent<BoxCollider>().enabled = false;
			EnemyProfileLab.GetComponent<BoxCollider>().enabled = false;
		}


		// The higher side gets the first color and the lower side the second; equal values give
		// both labels a shared third color.
		if(info.MyValue > info.EnemyValue){
			MyProfileLab.color = new Color(155f/255f,1f,124f/255f);
			EnemyProfileLab.color = new Color(1f,83f/255f,83f/255f);
		}else if(info.MyValue == info.EnemyValue){
			MyProfileLab.color = new Color(142f/255f,232f/255f,1f);
			EnemyProfileLab.color = new Color(142f/255f,232f/255f,1f);
		}else if(info.MyValue < info.EnemyValue){
			MyProfileLab.color = new Color(1f,83f/255f,83f/255f);
			EnemyProfileLab.color = new Color(155f/255f,1f,124f/255f);
		}
	}

	/// <summary>
	/// The callback stays null until a type 1 row has been set up, so a click does nothing before
	/// that.
	/// </summary>
	public void OnClickEnemyAllValue(){
		if(onClickEnemyAllValue!=null){
			onClickEnemyAllValue(profileId);
		}
	}

	public void OnClickMyAllValue(){
		if(onClickMyAllValue!=null){
			onClickMyAllValue(profileId);		
		}
	}
}
