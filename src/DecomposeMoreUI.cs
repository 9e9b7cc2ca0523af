/*
 * Lists every decompose return in a separate scrollable window: first the costU amount as item
 * 10002, then each material in the dictionary after scaling by its resolve factor. Tiles come from
 * a pool under Grid. SetVisable hides them, and GetFreeDecomposeItem reactivates one or adds a new
 * one, so reopening the window reuses them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DecomposeMoreUI : ComponentBase
{
	public UILabel  		Title;
	public UILabel  		SubHead;
	public UIScrollView 	SV;
	public UIGrid   		Grid;
	private GameObject 		Child;

	private List<DecomposeItem> Itemlist=new List<DecomposeItem>();

	public void InitDecomposeMoreUI(int costU,Dictionary<int,int> AirItemcount)
	{
		Title.text = ExlDataMgr.GetText(2000716);
		SubHead.text = ExlDataMgr.GetText(2000981);

		SetVisable();

		if(costU>0)
		{
			DecomposeItem dec = GetFreeDecomposeItem();
			dec.InitDecomposeItem(10002,costU);
		}

		foreach(var kv in AirItemcount)
		{
			int id = kv.Key;
			int count = kv.Value;
            float Resolve_Arg = ExlField_Material.GetResolveArg(id);
            // Counts arrive unscaled from DecomposeParent, and truncation can drop a material. For
            // example, a factor of 0.3 on 3 gives 0, which shows no tile.
            count =(int)(Resolve_Arg * count);
			if(count>0)
			{
				DecomposeItem dec = GetFreeDecomposeItem();
				dec.gameObject.name = "DecomposeItem(Clone)"+(9999999-id);
				dec.InitDecomposeItem(id,count);
			}
		}
		Grid.Reposition();
		SV.ResetPosition();
	}
	
	void SetVisable()
    {
        for (int i = 0; i < Itemlist.Count; ++i)
        {
            if (Itemlist[i].gameObject.activeSelf)
            {
                Itemlist[i].gameObject.SetActive(false);
            }
        }
    }
	DecomposeItem GetFreeDecomposeItem()
    {
        for (int i = 0; i < Itemlist.Count; ++i)
        {
            if (!Itemlist[i].gameObject.activeSelf)
            {
                Itemlist[i].gameObject.SetActive(true);
                return Itemlist[i];
            }
        }
        
        // The prefab is loaded once and cached in Child. Each new instance is parented to Grid and
        // kept in Itemlist.
        if (Child == null) { Child = GameAssetCache.LoadPrefab("Prefabs/Decompose/DecomposeItem", false, true, true) as GameObject; }
        GameObject child = NGUITools.AddChild(Grid.gameObject, Child);
		DecomposeItem ball = child.GetComponent<DecomposeItem>();
        Itemlist.Add(ball);
        return ball;
    }
	public void CloseWindows()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
}
