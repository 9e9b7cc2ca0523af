/*
 * Builds the battle-detail list. For each attacking troop group and then each defending one, it
 * adds a MailInfoWarDetalisList row under DetalisParents and lets that row fill itself. Finally
 * the parent UITable lays the rows out.
 */
using UnityEngine;
using net_pb;

public class MailInfoWarDetalis : MonoBehaviour {
	public GameObject DetalisParents;

	void Start () {
	
	}

	void CreatDetalisList(GameObject obj,S2CFightTroops Troops)
	{
		MailInfoWarDetalisList temp = obj.GetComponent<MailInfoWarDetalisList> ();
		temp.InitDetalisList (Troops,DetalisParents);
	}
	
	public void InitMailInfoWarDetalis(S2CFightDetails details){
		GameObject childrenObj = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/Mail/MailInfoWarDetalisList");

		int i = 1;
		foreach (S2CFightTroops troops in details.attacker) {
			GameObject obj = NGUITools.AddChild (DetalisParents, childrenObj);
			// Counters start at 1 and are padded to two digits, so the third attacker is named
			// bAttackDetalisList03.
			obj.name = "bAttackDetalisList" + string.Format("{0:d2}",i);

			CreatDetalisList(obj,troops);
			
			i++;
		}
		
		int j = 1;
		foreach (S2CFightTroops troops in details.defenser) {
			GameObject obj = NGUITools.AddChild (DetalisParents, childrenObj);
			obj.name = "dDefenderDetalisList" + string.Format("{0:d2}",j);

			CreatDetalisList(obj,troops);
			
			j++;
		}
		
		DetalisParents.GetComponent<UITable> ().Reposition ();
	}
}
