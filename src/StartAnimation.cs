/*
 * Builds the scenery of an opening animation at start-up by loading prefabs from GameAssetCache
 * and attaching them as NGUI children. StartAnimation1 only attaches the world scene under its
 * parent. StartAnimation2 also fills a set of UISprites from two atlases, places a rotated and
 * scaled 3D model under the middle sprite, and attaches the same water-splash effect under each
 * entry of two parent arrays. Each step runs once from Start, and the only state kept is the
 * created world object.
 */
using UnityEngine;
using LitJson;

public class StartAnimation1 : MonoBehaviour
{
    /// <summary>
    /// Parent for the world scene; if it is left unassigned, no scene is loaded.
    /// </summary>
    public GameObject ChangjingParent;
    private GameObject ChangjingWorld;
    void Start()
    {

        // The world is added only while none has been created yet; if the prefab fails to load,
        // ChangjingWorld stays null and nothing is attached.
        if (ChangjingParent != null && ChangjingWorld == null)
        {

            GameObject objLoading = GameAssetCache.LoadPrefab("StartAnimation/kaichang_world", false) as GameObject;
            if (objLoading != null)
            {
                ChangjingWorld = NGUITools.AddChild(ChangjingParent, objLoading);
            }
        }


    }




}
public class StartAnimation2 : MonoBehaviour
{
    public UISprite ACRight1;
    public UISprite ACRight2;
    public UISprite ACMiddle;
    public UISprite ACLeft1;
    public UISprite ACLeft2;
    public UISprite[] Ship1;
    public UISprite[] Ship2;
    public UISprite[] Ship3;
    public UISprite[] Ship4;
    public UISprite[] Ship5;
    public GameObject[] WaterParent;
    public GameObject[] ShuiHuaParent;

    public GameObject ChangjingParent;
    private GameObject ChangjingWorld;

    void Start()
    {

        InitStartAnimation();
        if (WaterParent != null && WaterParent.Length > 0)
        {
            // The prefab is loaded once and instanced under each parent; a null array, an empty
            // array or a failed load attaches nothing.
            GameObject objLoading = GameAssetCache.LoadPrefab("X_particle/prefabs/tx_chuan_shuihua", false) as GameObject;
            if (objLoading != null)
            {
                for (int i = 0; i < WaterParent.Length; i++)
                {
                    NGUITools.AddChild(WaterParent[i], objLoading);
                }
            }
        }
        if (ShuiHuaParent != null && ShuiHuaParent.Length > 0)
        {
            // Uses the same splash prefab path as WaterParent, so both arrays receive identical
            // effect instances.
            GameObject objLoading = GameAssetCache.LoadPrefab("X_particle/prefabs/tx_chuan_shuihua", false) as GameObject;
            if (objLoading != null)
            {
                for (int i = 0; i < ShuiHuaParent.Length; i++)
                {
                    NGUITools.AddChild(ShuiHuaParent[i], objLoading);
                }
            }
        }
    }


    private void InitStartAnimation()
    {
        Setsprite(ACRight1, "AnimationAtlas/XinjunAnimation/Jiafuer", "jiafuer_zz_101");
        Setsprite(ACRight2, "AnimationAtlas/XinjunAnimation/Jiafuer", "jiafuer_zzs_101");
        // ACMiddle must be assigned, since its GameObject is read directly; the model is turned to
        // (-30, -90, 90) degrees locally and doubled in size on every axis.
        Set3DCV(ACMiddle.gameObject, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30f, -90f, 90f), new Vector3(2f, 2f, 2f));
        Setsprite(ACLeft1, "AnimationAtlas/XinjunAnimation/Jiafuer", "jiafuer_zss_101");
        Setsprite(ACLeft2, "AnimationAtlas/XinjunAnimation/Jiafuer", "jiafuer_zs_101");
        // Ship1 and Ship4 share one sprite name, as do Ship3 and Ship5, so those groups show the
        // same frame.
        SetSprites(Ship1, "AnimationAtlas/XinjunAnimation/Hangmu_gensuijiandui", "Shijiexingjun_zzs_101");
        SetSprites(Ship2, "AnimationAtlas/XinjunAnimation/Hangmu_gensuijiandui", "Shijiexingjun_zss_101");
        SetSprites(Ship3, "AnimationAtlas/XinjunAnimation/Hangmu_gensuijiandui", "Shijiexingjun_zs_101");
        SetSprites(Ship4, "AnimationAtlas/XinjunAnimation/Hangmu_gensuijiandui", "Shijiexingjun_zzs_101");
        SetSprites(Ship5, "AnimationAtlas/XinjunAnimation/Hangmu_gensuijiandui", "Shijiexingjun_zs_101");
        if (ChangjingParent != null && ChangjingWorld == null)
        {

            GameObject objLoading = GameAssetCache.LoadPrefab("StartAnimation/kaichang_world", false) as GameObject;
            if (objLoading != null)
            {
                ChangjingWorld = NGUITools.AddChild(ChangjingParent, objLoading);
            }
        }
    }
    /// <summary>
    /// Instantiates the prefab as a child of Parent and then overwrites the child's local rotation
    /// and scale, replacing whatever the prefab carried.
    /// </summary>
    private void Set3DCV(GameObject Parent, string resname, Vector3 Vrotation, Vector3 scale)
    {
        GameObject obj = GameAssetCache.LoadPrefab(resname, false) as GameObject;
        GameObject Mover = NGUITools.AddChild(Parent, obj);
        Mover.transform.localEulerAngles = Vrotation;
        Mover.transform.localScale = scale;
    }
    private void SetTexture(UITexture tex, string res)
    {
        if (tex != null)
        {
            tex.mainTexture = GameAssetCache.LoadTexture(res, true, true);
        }
    }
    /// <summary>
    /// Skips a null array and any null entry, then applies the same atlas and sprite name to each
    /// remaining element.
    /// </summary>
    private void SetSprites(UISprite[] spr, string resalter, string resname)
    {
        if (spr != null)
        {
            for (int i = 0; i < spr.Length; i++)
            {
                if (spr[i] != null)
                {
                    Setsprite(spr[i], resalter, resname);
                }
            }
        }

    }
    private void Setsprite(UISprite spr, string resalter, string resname)
    {
        if (spr != null)
        {
            // The atlas is loaded on every call; if it cannot be loaded, the sprite keeps its
            // previous atlas, sprite name and object name.
            UIAtlas tmpAtlas = GameAssetCache.LoadAtlas(resalter, false, true);

            if (tmpAtlas != null)
            {
                spr.atlas = tmpAtlas;
                // This sets the sprite drawn from the atlas and names the GameObject after it.
                spr.spriteName = resname;
                spr.name = resname;
            }
        }
    }
}
