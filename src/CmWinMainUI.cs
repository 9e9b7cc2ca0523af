/*
 * Builds a scrolling list of text rows. Each Set method loads a row prefab by path, caching it per
 * path, adds it under Grid and fills its one or two labels. SetDragObj then hooks the row to the
 * scroll view on Grid's parent, gives it a numbered name and repositions the UITable. Grid's
 * parent must hold a UIScrollView, and each row prefab needs a UIDragScrollView on its root.
 */
using UnityEngine;
using System.Collections.Generic;

public class CmWinMainUI : ComponentBase
{
	public GameObject Grid;
	public UILabel Title;

	/// <summary>
	/// Keyed by prefab path, so each prefab is loaded once per window; cleared in OnDestroy.
	/// </summary>
	Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();
	/// <summary>
	/// Starting at 100 gives three-digit names from CmWinItem100 to CmWinItem999, whose
	/// alphabetical order matches creation order.
	/// </summary>
	int index = 100;
	public const string CmWinKeyOneCt = "Prefabs/CommonWindowPrefab/CmWinKeyOneCt";
	public const string CmWinKeyTwoCt = "Prefabs/CommonWindowPrefab/CmWinKeyTwoCt";
	public const string CmWinValOneCt = "Prefabs/CommonWindowPrefab/CmWinValOneCt";
	public const string CmWinValTwoCt = "Prefabs/CommonWindowPrefab/CmWinValTwoCt";
	public const string CmWinValTwoCtLeft0 = "Prefabs/CommonWindowPrefab/CmWinValTwoLeft(0)";
	public const string CmWinValTwoCtLineD = "Prefabs/CommonWindowPrefab/CmWinValTwoCtLineD";
	public const string CmWinValTwoCtLineU = "Prefabs/CommonWindowPrefab/CmWinValTwoCtLineU";

	private void Start ()
	{
		Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate ();
	}

	private GameObject GetPrefab(string name)
	{
		GameObject prefab = null;
		if (cachedItemPrefabList.TryGetValue (name, out prefab))
		{
			return prefab;
		}
		prefab = (GameObject)GameAssetCache.LoadPrefab (name);
		// Add cannot hit a duplicate key because TryGetValue just missed it.
		cachedItemPrefabList.Add (name, prefab);
		return prefab;
	}
	
	private void OnDestroy()
	{
		cachedItemPrefabList.Clear ();
	}

	private void SetDragObj(GameObject go)
	{
		UILabel[] lbList = go.GetComponentsInChildren<UILabel> ();
		UIDragScrollView drag = go.GetComponent<UIDragScrollView> ();
		drag.scrollView = Grid.transform.parent.GetComponent<UIScrollView> ();
		// The counter belongs to this window instance, so names repeat across windows.
		go.name = "CmWinItem" + index;
		index++;
		Grid.GetComponent<UITable> ().Reposition ();
	}

	public void SetTitle(string val)
	{
		Title.text = val;
	}

	/// <summary>
	/// Key rows and value rows differ only in the prefab path used.
	/// </summary>
	public void SetCmWinKeyOneCt(string val0)
	{
		GameObject item = GetPrefab(CmWinKeyOneCt);
		GameObject go = NGUITools.AddChild(Grid, item);
		// GetComponentInChildren returns the first label found, including one on the root itself.
		UILabel lb0 = go.GetComponentInChildren<UILabel>();
		lb0.text = val0;
		SetDragObj (go);
	}

	public void SetCmWinKeyTwoCt(string val0, string val1)
	{
		GameObject item = GetPrefab(CmWinKeyTwoCt);
		GameObject go = NGUITools.AddChild(Grid, item);
		UILabel[]lbList = go.GetComponentsInChildren<UILabel>();
		// Labels come back in hierarchy order, so the prefab's first label receives val0 and the
		// second val1; a prefab with fewer than two labels throws.
		lbList[0].text = val0;
		lbList[1].text = val1;
		SetDragObj (go);
	}

	public void SetCmWinValOneCt(string val0)
	{
		GameObject item = GetPrefab(CmWinValOneCt);
		GameObject go = NGUITools.AddChild(Grid, item);
		UILabel lb0 = go.GetComponentInChildren<UILabel>();
		lb0.text = val0;
		SetDragObj (go);
	}

	public void SetCmWinValTwoCtLeft0(string val0, string val1)
	{
		GameObject item = GetPrefab(CmWinValTwoCtLeft0);
		GameObject go = NGUITools.AddChild(Grid, item);
		UILabel[] lbList = go.GetComponentsInChildren<UILabel>();
		lbList[0].text = val0;
		lbList[1].text = val1;
		SetDragObj (go);
	}

	public void SetCmWinValTwoCt(string val0, string val1)
	{
		GameObject item = GetPrefab(CmWinValTwoCt);
		GameObject go = NGUITools.AddChild(Grid, item);
		UILabel[] lbList = go.GetComponentsInChildren<UILabel>();
		lbList[0].text = val0;
		lbList[1].text = val1;
		SetDragObj (go);
	}

	public void SetCmWinValTwoCtLineD(string val0, string val1)
	{
		GameObject item = GetPrefab(CmWinValTwoCtLineD);
		GameObject go = NGUITools.AddChild(Grid, item);
		UILabel[] lbList = go.GetComponentsInChildren<UILabel>();
		lbList[0].text = val0;
		lbList[1].text = val1;
		SetDragObj (go);
	}	
	
	public void SetCmWinValTwoCtLineU(string val0, string val1)
	{
		GameObject item = GetPrefab(CmWinValTwoCtLineU);
		GameObject go = NGUITools.AddChild(Grid, item);
		UILabel[] lbList = go.GetComponentsInChildren<UILabel>();
		lbList[0].text = val0;
		lbList[1].text = val1;
		SetDragObj (go);
	}
}
