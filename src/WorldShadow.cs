/*
 * Puts the texture at res on the ShakeObj mesh's material and scales this object uniformly by
 * Scale.
 */
using UnityEngine;
public class WorldShadow : MonoBehaviour
{
    public GameObjectShake ShakeObj;

    public void InitWorldShadow(string res, float Scale)
    {
        Material m = ShakeObj.gameObject.GetComponent<MeshRenderer>().material;
        m.mainTexture = GameAssetCache.LoadTexture(res);
        gameObject.transform.localScale = new Vector3(Scale, Scale, Scale);
    }
}
