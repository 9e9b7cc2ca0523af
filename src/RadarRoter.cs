/*
 * Spins its GameObject around the z axis at 40 degrees per second.
 */
using UnityEngine;

public class RadarRoter : MonoBehaviour {
    private float i;

    void Update()
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.transform.Rotate(Vector3.forward, 40 * Time.deltaTime); 
        }
        
    }
		
	
}
