/*
 * On click, adds a WorldLandAddtive prefab as an NGUI child of this object and sets its pose, with
 * z -0.01 and unit scale. It then starts the child's WorldLightEffect with the water texture at
 * FAST speed.
 */
using UnityEngine;

public class WorldSpaceClick : MonoBehaviour {
	
    public void OnClick()
    {
        GameObject lightNodeObj = GameAssetCache.LoadPrefab("Prefabs/World/WorldLandAddtive", false)as GameObject;
        GameObject _lightNode = NGUITools.AddChild(transform.gameObject, lightNodeObj);

        _lightNode.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.01f);
        _lightNode.transform.localScale = new Vector3(1f, 1f, 1f);
        _lightNode.transform.localEulerAngles = new Vector3(0, 0, 0);
        _lightNode.GetComponent<WorldLightEffect>().InitTx(GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/water"), false, WorldLightEffectSpeed.FAST);
        
  }
}
