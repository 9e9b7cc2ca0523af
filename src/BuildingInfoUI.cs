/*
 * Stacks information rows vertically under the Objs object: each public Set method takes a row
 * prefab by its resource path, instantiates it as a child of Objs, fills its UILabels in hierarchy
 * order, and hands it to SetDragObj, which names and places it. Prefabs are loaded once per path
 * and kept in cachedItemPrefabList. The running index field is the only layout state, so rows
 * appear top to bottom in call order.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class BuildingInfoUI : MonoBehaviour
{
    public GameObject Objs;

    public const string InfoTitle = "Prefabs/InformationUI/InfoTitle";
    public const string InfoKeyLabelOneCenter = "Prefabs/InformationUI/InfoKeyLabelOneCenter";
    public const string InfoKeyLabelTwoCenter = "Prefabs/InformationUI/InfoKeyLabelTwoCenter";
    public const string InfoValueLabelOneCenter = "Prefabs/InformationUI/InfoValueLabelOneCenter";
    public const string InfoValueLabelOneLeft = "Prefabs/InformationUI/InfoValueLabelOneLeft";
    public const string InfoValueLabelOneResizeHeight = "Prefabs/InformationUI/InfoValueLabelOneResizeHeight";
    public const string InfoValueLabelTwoCenter = "Prefabs/InformationUI/InfoValueLabelTwoCenter";
    public const string InfoValueLableTwoBgTwoLevel = "Prefabs/InformationUI/InfoValueLableTwoBgTwoLevel";
    public const string InfoValueLabelTwoLevel = "Prefabs/InformationUI/InfoValueLabelTwoLevel";
    public const string InfoValueLabelTwoLevelAndDesResize = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResize";
    public const string InfoValueLabelThreeCenter = "Prefabs/InformationUI/InfoValueLabelThreeCenter";
    public const string InfoValueLabelFourCenter = "Prefabs/InformationUI/InfoValueLabelFourCenter";
    public const string InfoValueLabelTwoColumn = "Prefabs/InformationUI/InfoValueLabelTwoColumn";
    public const string InfoValueLabelTwoLevelAndDesResizeHeight = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResizeHeight";
    /// <summary>
    /// Keyed by resource path; a load that yields null is stored too, so later requests for that
    /// path return null without loading again.
    /// </summary>
    private Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();

    /// <summary>
    /// Counts the rows added by this component; it only grows here, so each new row goes below
    /// every earlier one.
    /// </summary>
    private int index = 0;

    #region private method

    private GameObject GetPrefab(string name)
    {
        GameObject obj = null;
        if (cachedItemPrefabList.TryGetValue(name, out obj))
            return obj;

        // The `as` cast turns a loaded asset that is not a GameObject into null rather than
        // throwing.
        obj = GameAssetCache.LoadPrefab(name) as GameObject;

        cachedItemPrefabList.Add(name, obj);

        return obj;
    }

    //每个条目隔开30排列
    void SetDragObj(GameObject go)
    {
        go.name = "InfoItem" + index;

        // Incremented before the position is computed, so the (index - 1) below is this row's own
        // number: the first row gets name InfoItem0 and y 0, the third gets InfoItem2 and y -60.
        index += 1;
        go.transform.localPosition = new Vector3(0,(index - 1)*-30,0);
    }
    #endregion

    #region interface

	public void SetInfoKeyLabelOneCenter(string keyName)
    {
		var itemObk = GetPrefab(InfoKeyLabelOneCenter);
        var addobj = NGUITools.AddChild(Objs, itemObk);
        // Takes the first UILabel found in the new row, so the prefab's key label must come first
        // in its hierarchy.
        UILabel child = addobj.GetComponentInChildren<UILabel>();
        child.text = keyName;
        SetDragObj(addobj);
    }

   

	
	public void SetInfoValueLabelThreeCenter(string val0, string val1, string val2,bool ChangeBg = false)
    {
        var itemObk = GetPrefab(InfoValueLabelThreeCenter);
        var addobj = NGUITools.AddChild(Objs, itemObk);
        // Labels come back in hierarchy order, so val0 to val2 fill the prefab's first three
        // labels; a prefab with fewer labels throws IndexOutOfRangeException.
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        child[2].text = val2;
		if(ChangeBg)
        {
            var bgchild =  addobj.GetComponentsInChildren<UISprite>();
            // The background swap needs at least four sprites and then changes the third one; with
            // fewer, the row keeps its default background.
            if(bgchild.Length >= 4)
            {
                bgchild[2].spriteName = "TY-tanchu(biaoge)02";
            }
        }
        SetDragObj(addobj);
    }

    //resize
	public void SetInfoValueLabelTwoLevel(string val0, string val1)
    {
        var itemObk = GetPrefab(InfoValueLabelTwoLevel);
        var addobj = NGUITools.AddChild(Objs, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        SetDragObj(addobj);
    }

 
	public void SetInfoValueLabelFourCenter(string val0, string val1, string val2, string val3,bool ChangeBg = false)
    {
        var itemObk = GetPrefab(InfoValueLabelFourCenter);
        var addobj = NGUITools.AddChild(Objs, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        child[2].text = val2;
        child[3].text = val3;
		if(ChangeBg)
        {
            var bgchild =  addobj.GetComponentsInChildren<UISprite>();
            // Here the check needs five sprites, but the first sprite, index 0, is the one
            // swapped.
            if(bgchild.Length >= 5)
            {
                bgchild[0].spriteName = "TY-tanchu(biaoge)02";
            }
        }
        SetDragObj(addobj);
    }

    public void SetInfoValueLabelTwoCenter(string val0, string val1, bool ChangeBg = false)
    {
        var itemObk = GetPrefab(InfoValueLabelTwoCenter);
        var addobj = NGUITools.AddChild(Objs, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        if(ChangeBg)
        {
            var bgchild =  addobj.GetComponentsInChildren<UISprite>();
            // Needs three sprites and swaps the third, index 2.
            if(bgchild.Length >= 3)
            {
                bgchild[2].spriteName = "TY-tanchu(biaoge)02";
            }
        }
        SetDragObj(addobj);

    }
    #endregion
}
