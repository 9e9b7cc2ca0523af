/*
 * Fills the detail pane for one strategy entry. Init loads the label prefab and shows a
 * placeholder, so it must run before either display method. ShowTheDetail clears the table,
 * collects the entry's rows into a title-to-text map, and adds a title label and a text label for
 * each map entry. Each text value packs the text, its link flag and its link target as three
 * #-separated parts, which StrategyDetailLabel reads back.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrategyDetailsMgr : MonoBehaviour
{
    public UILabel DetailsNameLabel;
    public UITable DetailTable;

    private GameObject DetailLabelPrefab;

    /// <summary>
    /// Maps each row's TextTitle to text#linkflag#linktarget. It is rebuilt on every ShowTheDetail.
    /// </summary>
    private Dictionary<string, string> strategyEntryDic = new Dictionary<string, string>();
    /// <summary>
    /// Suffix for child names. It is never reset, so names keep rising across refreshes.
    /// </summary>
    private int index=1;

    public void Init()
    {
        DetailLabelPrefab = GameAssetCache.LoadPrefab("Prefabs/Strategy/StrategyDetailLabel", false, true) as GameObject;
        ShowNull();
    }

    public void ShowTheDetail(int id, string name)
    {
        ClearTable();
        DetailsNameLabel.text = name;
        GetDatilsTitle(id);
        CreateLabel(strategyEntryDic);
    }
    public void ShowNull()
    {
        if (DetailsNameLabel != null) DetailsNameLabel.text = ExlDataMgr.GetText(4000);
        ClearTable();
        NGUITools.AddChild(DetailTable.gameObject, DetailLabelPrefab).GetComponent<UILabel>().text = ExlDataMgr.GetText(4001);
    }

    private void GetDatilsTitle(int id)
    {
        strategyEntryDic.Clear();
        // An id of 0 leaves the map empty, so the table shows no lines.
        if (id != 0)
        {
            ExlRow row = null;
            // Row ids are scanned from 0 up to the row count. Rows that share a
            // TextTitle keep only the last one's text.
            for (int i = 0; i <= ExlDataMgr.Strategy.GetRowCount(); i++)
            {
                row = ExlDataMgr.Strategy.GetRowById(i);
                // Ids are compared as strings, so the field's ToString must equal the id's decimal
                // form.
                if (row != null && row.GetRowField(ExlField_Strategy.StrategyID).ToString().Equals(id.ToString()))
                {
                    var temp_key = row.GetRowField(ExlField_Strategy.TextTitle).ToString();
                    var temp_text = row.GetRowField(ExlField_Strategy.Text).ToString() + "#" + row.GetRowField(ExlField_Strategy.IfInterlinkage).ToString() + "#" + row.GetRowField(ExlField_Strategy.InterlinkageStrategyID).ToString();
                    if (!strategyEntryDic.ContainsKey(temp_key)) strategyEntryDic.Add(temp_key, temp_text);
                    else { strategyEntryDic[temp_key] = temp_text; }
                }
            }
        }
    }

    private void CreateLabel(Dictionary<string, string> dic)
    {
        foreach (var groups in dic)
        {
            var key = groups.Key;
            var value = groups.Value;
            if (dic.ContainsKey(key))
            {
                // A title of "0" gets no title line, only its text line.
                if (!key.Equals("0")) 
                    SetName(NGUITools.AddChild(DetailTable.gameObject, DetailLabelPrefab)).GetComponent<StrategyDetailLabel>().SetTheLabel(key);
                var dinstinctedStr = dic[key].Split('#');
                // A # inside the text adds extra parts, and such an entry then gets no text line.
                if(dinstinctedStr.Length==3)
                    SetName(NGUITools.AddChild(DetailTable.gameObject, DetailLabelPrefab)).GetComponent<StrategyDetailLabel>().SetTheLabel(dinstinctedStr[0], dinstinctedStr[1], dinstinctedStr[2]);
                
            }
        }
        DetailTable.GetComponent<UITable>().Reposition();
    }

    private GameObject SetName(GameObject obj)
    {
        obj.name = "label" + index;
        index++;
        return obj;
    }

    private void ClearTable()
    {
        // Walks backwards because detaching a child shifts the indices of those after it.
        for (int i = DetailTable.gameObject.transform.childCount - 1; i >= 0; i--)
        {
            // Destroy is deferred until the end of the frame, so the old children are detached
            // first and no longer count during this frame's Reposition.
            Transform child = DetailTable.gameObject.transform.GetChild(i);
            child.parent = null;
            Destroy(child.gameObject);
        }
        // Needs a UIScrollView on this same object.
        GetComponent<UIScrollView>().RepositionLate();
    }
}
