using UnityEngine;

/// <summary>
/// This component holds only empty Unity callbacks, so it has no behaviour.
/// </summary>
public class ExlField_DailyQuest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
