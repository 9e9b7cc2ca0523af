/*
 * Gives the child mesh's material a cached land texture as soon as the object wakes.
 */
using UnityEngine;

public class LockLandPrefab : MonoBehaviour {
    public GameObject Child ;
    Material Mat;
	void Awake()
    {
        Mat = Child.GetComponent<MeshRenderer>().material;
        Mat.mainTexture = GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/land_lindi5",true);
    }
}
