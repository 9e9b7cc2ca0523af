/*
 * Every frame, colors the child label light cream while this object's UIToggle is on and dark
 * brown while it is off.
 */
using UnityEngine;

public class RankingSetLableColor : MonoBehaviour {
	void Update () {
		if(GetComponent<UIToggle>().value)
		{
			transform.GetComponentInChildren<UILabel>().color = new Color(255f/255f,245f/255f,217f/255f,255f/255f);
		}else{
			transform.GetComponentInChildren<UILabel>().color = new Color(60f/255f,22f/255f,14f/255f,255f/255f);
			
		}
	}
}
