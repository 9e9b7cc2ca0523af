/*
 * Keeps the client's submarines sorted by star count, together with the one the UI has selected.
 * OnGetSubInfo rebuilds the list from a message. OnUpdateSubInfo merges: an existing produceId
 * gets its SubInfo replaced in place, and a new entry gets its star from the Sub config and
 * triggers a re-sort. OnFreshSubBuff stores the last smelt message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class SubmarineMgr
{
    public class SubItem : IComparer
    {
        public int SubStar;
        public PBSubmarine SubInfo;

        /// <summary>
        /// Orders by ascending SubStar; equal stars compare equal.
        /// </summary>
        public int Compare(SubItem x, SubItem y)
        {
            if (x.SubStar > y.SubStar)
            {
                return 1;
            }
            else if (x.SubStar < y.SubStar)
            {
                return -1;
            }
            return 0;
        }

        int IComparer.Compare(object x, object y)
        {
            return 0;
        }
    }

    List<SubItem> _submarineInfos = new List<SubItem>();

    public List<SubItem> SubmarineInfos
    {
        get
        {
            return _submarineInfos;
        }
    }

    /// <summary>
    /// SubmarinePropertyFreshen reads this item's SubInfo for its buffs, dataId and produceId.
    /// </summary>
    public SubItem CurSelectSubItem;

    S2CSubmarineBuffSmelt _curTempBuff;

    internal void OnGetSubInfo(PBSubmarines ays)
    {
        _submarineInfos.Clear();

        for (int i = 0; i < ays.datas.Count; i++)
        {
            AddSubItem(ays.datas[i]);
        }
    }

    internal void OnUpdateSubInfo(PBSubmarines ays)
    {
        for (int i = 0; i < ays.datas.Count; i++)
        {
            var res = AddSubItem(ays.datas[i]);
            if (res)
            {

            }
        }
    }

    internal void OnFreshSubBuff(S2CSubmarineBuffSmelt ays)
    {
        _curTempBuff = ays;
    }

    internal void OnReplaceSubBuff()
    {

    }

    /// <summary>
    /// Returns false when a submarine with the same produceId is already held. List.Sort is not
    /// stable, so submarines with equal stars may change order after each add.
    /// </summary>
    bool AddSubItem(PBSubmarine item)
    {
        var repeat = _submarineInfos.Find(x => x.SubInfo.produceId == item.produceId);
        if (repeat != null)
        {
            // Only SubInfo is replaced; SubStar keeps the value computed on the first add.
            repeat.SubInfo = item;
            return false;
        }
        int subStar = ExlField_Sub.GetStarBySubID(item.dataId);
        SubItem subItem = new SubItem();
        subItem.SubStar = subStar;
        subItem.SubInfo = item;
        _submarineInfos.Add(subItem);
        _submarineInfos.Sort(subItem.Compare);

        return true;
    }

}
