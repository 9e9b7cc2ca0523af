using UnityEngine;

/// <summary>
/// Behaviour with empty Start and Update. Attaching it adds no logic.
/// </summary>
public class WorldLandResMoreInfoUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
