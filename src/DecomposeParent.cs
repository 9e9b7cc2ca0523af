/*
 * Builds one section of a decompose preview: a labelled grid of reward tiles for a carrier or a
 * plane. Each Init method resets the section, fills tiles, then hides the section if nothing ended
 * up visible. Carrier returns come from its experience, converted into four experience items, plus
 * a drop string from the quality table. Plane returns replay the levelling table to estimate the
 * materials spent and the costU total. Tiles are pooled under Parent through SetVisable and
 * GetFreeDecomposeItem. The plane case keeps its totals in AirItemList, AirItemcount and costU so
 * ClickMoreBtn can pass them to the full list window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DecomposeParent : MonoBehaviour 
{
	public UILabel SubLine;
	public UIGrid  Parent;
	public GameObject MoreBtn;
	private GameObject Child;
	private int costU;

	private List<DecomposeItem> Itemlist = new List<DecomposeItem>();

	public void InitACMustDecomposeParent(string text, net_pb.S2CAirCraftCarrier Acinfo)
	{
		MoreBtn.SetActive(false);
		gameObject.SetActive(true);
		SubLine.text = text;

		SetVisable();

		if(Acinfo == null) { return; }
		
		long exp = Acinfo.exp;
		int quality = ExlField_CVData.GetQuality(Acinfo.infoId);
		// Total experience is the current progress plus the experience used to reach the current
		// level at this quality.
		exp += ExlField_CVLevel.GetUsedExp(quality,Acinfo.level);

		//Exp
		int expItemId1  = 208;
		int expItemId2  = 209;
		int expItemId3  = 210;
		int expItemId4  = 211;
		int use1   = ExlField_Item.GetItemArg1(expItemId1) / 1000;
		int use2   = ExlField_Item.GetItemArg1(expItemId2) / 1000;
		int use3   = ExlField_Item.GetItemArg1(expItemId3) / 1000;
		int use4   = ExlField_Item.GetItemArg1(expItemId4) / 1000;
		float exprargs = float.Parse(ExlField_GameConfig.GetArg1(195));
		// Experience is divided by 1000 and scaled by config rate 195 before splitting, matching
		// the use values, which were also divided by 1000.
		exp = Mathf.RoundToInt(exp / 1000.0f * exprargs);

		// Splits from item 211 down to item 208, passing each remainder on. For example, exp 2700
		// with uses 1000, 500, 100 and 50 gives 2 of item 211, then 1 of 210, then 2 of 209, and
		// leaves nothing for 208.
		SetExpItemCount(expItemId4,exp,use4);
		exp %= use4;
		SetExpItemCount(expItemId3,exp,use3);
		exp %= use3;
		SetExpItemCount(expItemId2,exp,use2);
		exp %= use2;
		SetExpItemCount(expItemId1,exp,use1);



		ExlRow row = ExlField_CVQualityNew.GetQualityRow(Acinfo.infoId,Acinfo.colorQuality);
		if(row != null)
		{
			string ifdrop = row.GetRowField(ExlField_CVQualityNew.MustDrop).ToString();
			InitGetItem(ifdrop);
		}
		SetIfVisableAndRefresh();
	}
	void SetExpItemCount(int itemid,long Allexp,int ItemExp)
	{
		// A zero item value or zero remaining experience adds no tile. The count is truncated, so
		// a remainder smaller than one item is lost.
		if(ItemExp == 0 || Allexp == 0) { return; }
		int count = (int)(Allexp/ItemExp);
		if(count != 0)
        {
            DecomposeItem dec = GetFreeDecomposeItem();
            dec.InitDecomposeItem(itemid, count);
        }
	}



	public void InitACMaybeDecomposeParent(string text, net_pb.S2CAirCraftCarrier Acinfo)
	{
		MoreBtn.SetActive(false);
		gameObject.SetActive(true);
		SubLine.text = text;

		SetVisable();

		if(Acinfo == null) { return; }

		ExlRow row = ExlField_CVQualityNew.GetQualityRow(Acinfo.infoId, Acinfo.colorQuality);
		if (row != null)
		{
			string itemdrop = row.GetRowField(ExlField_CVQualityNew.MayDrop).ToString();
			InitGetItem(itemdrop);
		}

		SetIfVisableAndRefresh();
	}

	public void InitAirMustDecomposeParent(string text, net_pb.PBItem airItem)
	{
		MoreBtn.SetActive(false);
		gameObject.SetActive(true);
		SubLine.text = text;
		SetVisable();
		int airLevel = airItem.plane.level;
        int airExp = airItem.plane.exp;
        // Totals are reset on every call because ClickMoreBtn reads them later.
        costU = 0;
        int temp = 0;
        if (AirItemList.Count != 0) { AirItemList.Clear(); }
        if (AirItemcount.Count != 0) { AirItemcount.Clear(); }

        ExlRow _planelevel = null;
        int airType = ExlField_AirPlane.GetAirPlaneType(airItem.plane.plane_id);
        // Walks every level row of this plane type up to its current level, counting how many
        // material sets were needed. One set's experience is the sum of each material's count
        // times its exp.
        for (int i = 0; i < ExlDataMgr.PlaneLevel.GetRowCount(); i++)
        {
            _planelevel = ExlDataMgr.PlaneLevel.GetRowByIndex(i);
            if (_planelevel != null)
            {
                int _planelevelType = (int)_planelevel.GetRowField(ExlField_PlaneLevel.PlaneType);
                if (airType != _planelevelType) { continue; }
                int _planelevelLev = (int)_planelevel.GetRowField(ExlField_PlaneLevel.PlaneLevel);
                if (_planelevelLev <= airLevel)
                {
                    int count = 0;
                    string _materialid = _planelevel.GetRowField(ExlField_PlaneLevel.Need_Material).ToString();
                    string _materialcount = _planelevel.GetRowField(ExlField_PlaneLevel.Material_Num).ToString();

                    string[] Logmaterialid = _materialid.Split(',');
                    string[] Logmaterialcount = _materialcount.Split(',');
                    int _materialexp = 0;
                    for (int j = 0; j < Logmaterialid.Length && j < Logmaterialcount.Length; j++)
                    {
                        int id = int.Parse(Logmaterialid[j]);
                        int materialCount = int.Parse(Logmaterialcount[j]);
                        _materialexp += materialCount * ExlField_Material.GetExp(id);
                    }

                    // For a level already passed, sets are added until temp reaches that level's
                    // Exp, and the surplus carries on. With 30 exp per set and Exp 100, temp goes
                    // from 0 to 120 over 4 sets, and 20 carries to the next row, so the result
                    // depends on the table's row order.
                    if (_planelevelLev < airLevel)
                    {
                        int _level = (int)_planelevel.GetRowField(ExlField_PlaneLevel.Exp);
                        while (temp < _level)
                        {
                            count++;
                            temp += _materialexp;
                        }
                        temp -= _level;
                    }
                    // At the current level, sets are added until temp covers the plane's exp
                    // within that level.
                    if (_planelevelLev == airLevel)
                    {
                        while (temp < airExp)
                        {
                            count++;
                            temp += _materialexp;
                        }
                    }

                    if (count > 0)
                    {
                        // Each set also adds the row's NeedUranium amount. Material totals are
                        // merged per id across all levels.
                        costU += (int)_planelevel.GetRowField(ExlField_PlaneLevel.NeedUranium) * count;

                        for (int j = 0; j < Logmaterialid.Length && j < Logmaterialcount.Length; j++)
                        {
                            int id = int.Parse(Logmaterialid[j]);
                            int materialCount = int.Parse(Logmaterialcount[j]);
                            if (!AirItemList.Contains(id))
                            {
                                AirItemList.Add(id);
                            }
                            if (AirItemcount.ContainsKey(id))
                            {
                                AirItemcount[id] += count * materialCount;
                            }
                            else
                            {
                                AirItemcount.Add(id, count * materialCount);
                            }
                        }
                    }
                }
            }
        }
        float Resource = float.Parse(ExlField_GameConfig.GetArg1(202));   //资源折损率
        // Truncates after scaling. For example, 1000 at a rate of 0.6 gives 600.
        costU = (int)(costU * Resource);
        int tileCount = 0;

        if (costU > 0)
        {
            tileCount++;
            DecomposeItem dec = GetFreeDecomposeItem();
            dec.InitDecomposeItem(10002, costU);
        }

        // Sorts by descending id through SortItemId.
        AirItemList.Sort(SortItemId);
        for (int i = 0; i < AirItemList.Count; ++i)
        {
            if (AirItemcount.ContainsKey(AirItemList[i]))
            {
                int Itemid = AirItemList[i];
                int Itemcount = AirItemcount[Itemid];
                float Resolve_Arg = ExlField_Material.GetResolveArg(Itemid);
                Itemcount =(int)(Resolve_Arg * Itemcount);
                if (Itemcount > 0)
                {
                    // At most three tiles are shown, with costU counting as one. The next material
                    // with a positive count shows MoreBtn instead and ends the loop.
                    if (tileCount >= 3)
                    {
                        MoreBtn.SetActive(true);
                        break;
                    }
                    DecomposeItem dec = GetFreeDecomposeItem();
                    // Using 9999999 minus the id as the name suffix gives higher ids smaller
                    // suffixes.
                    dec.gameObject.name = "DecomposeItem(Clone)"+(9999999-Itemid);
                    dec.InitDecomposeItem(Itemid, Itemcount);
                    tileCount++;
                }
            }
        }

        SetIfVisableAndRefresh();
	}

    List<int> AirItemList = new List<int>();
    Dictionary<int, int> AirItemcount = new Dictionary<int, int>();

    int SortItemId(int a, int b)
    {
        if (a > b)
        {
            return -1;
        }
        else if (a < b)
        {
            return 1;
        }
        return 0;
    }

    public void ClickMoreBtn()
    {
        ComponentBase cb=WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeMoreUI",0);
        DecomposeMoreUI more = (DecomposeMoreUI)cb;
        // Passes the unscaled per-material totals, because DecomposeMoreUI applies the resolve
        // factor itself. costU is passed already scaled.
        more.InitDecomposeMoreUI(costU,AirItemcount);
    }


	public void InitAirMaybeDecomposeParent(string text, net_pb.PBItem airItem)
	{
		MoreBtn.SetActive(false);
		gameObject.SetActive(true);
		SubLine.text = text;

		SetVisable();
		int _airpanelId = airItem.plane.plane_id;

		ExlRow AirPlaneBasic=ExlDataMgr.AirPlane.GetRowById(_airpanelId);
		string mayDrop=AirPlaneBasic.GetRowField(ExlField_AirPlane.MayDrop).ToString();
		// A drop string of "0" returns at once, before the visibility check below.
		if(mayDrop == "0")
		{
			return;
		}
		string[] itemids=mayDrop.Split('|');
		foreach(string id in itemids)
		{
			GetItemDetail(id);
		}
		SetIfVisableAndRefresh();
	}

    void SetIfVisableAndRefresh()
    {
        // Repositions the grid if any child is active, and otherwise hides the whole section.
        if (Parent.transform.childCount != 0)
        {
            for (int i = 0; i < Parent.transform.childCount; ++i)
            {
                if (Parent.transform.GetChild(i).gameObject.activeSelf)
                {
                    Parent.Reposition();
                    return;
                }
            }
        }
        gameObject.SetActive(false);
    }

	void InitGetItem(string getitem)
	{
		string[] itemkv=getitem.Split('|');
		for(int i = 0;i<itemkv.Length;i++)
		{
			GetItemDetail(itemkv[i]);
		}
	}
	/// <summary>
	/// Parses "id*count", or a bare "id" with count 1. For example, "12*3" gives three of item 12.
	/// Any other shape leaves id 0 and adds nothing, and non-numeric parts make int.Parse throw.
	/// </summary>
	void GetItemDetail(string itemandcount)
	{
		string[] temp   = itemandcount.Split('*');
        int ItemId      = 0;
        int ItemCount   = 1;
		if(temp.Length==1)
		{
			ItemId 		= int.Parse(temp[0]);
		}
		if(temp.Length==2)
		{
			ItemId 		= int.Parse(temp[0]);
			ItemCount 	= int.Parse(temp[1]);
        }
        if(ItemId!=0)
        {
            DecomposeItem dec = GetFreeDecomposeItem();
            dec.InitDecomposeItem(ItemId, ItemCount);
        }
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

    /// <summary>
    /// Reuses the first hidden pooled tile. Otherwise it instantiates the cached prefab under
    /// Parent and adds the new tile to the pool.
    /// </summary>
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

        if (Child == null) { Child = GameAssetCache.LoadPrefab("Prefabs/Decompose/DecomposeItem", false, true, true) as GameObject; }
        GameObject child = NGUITools.AddChild(Parent.gameObject, Child);
        DecomposeItem ball = child.GetComponent<DecomposeItem>();
        Itemlist.Add(ball);
        return ball;
    }
}
