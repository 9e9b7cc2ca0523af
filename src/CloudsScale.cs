using UnityEngine;

/// <summary>
/// Holds a target and a scale field but has no behaviour.
/// </summary>
public class CloudsScale : MonoBehaviour {

    public GameObject Target;

    float Scale;

	// Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
     void Update() 
     {

	}
}
