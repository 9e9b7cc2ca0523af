/*
 * Optionally plays one screen effect on start. Init gathers the resource rows whose function value
 * equals EffectType, picks one at random or none, and loads it through ResourceMgr on this object.
 * It then puts the effect on the ScreenEffect sort layer. Both components are looked up lazily on
 * first use and cached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class ScreenEffectCtl : MonoBehaviour
{
    ResourceMgr _Resource;
    ResourceSortLayer _ResourceSortLayer;
    public ResourceMgr Resource
    {
        get
        {
            if (_Resource == null)
            {
                _Resource = this.GetComponent<ResourceMgr>();
            }
            return _Resource;
        }
    }
    public ResourceSortLayer ResSortLayer
    {
        get
        {
            if (_ResourceSortLayer == null)
            {
                _ResourceSortLayer = this.GetComponent<ResourceSortLayer>();
            }
            return _ResourceSortLayer;
        }
    }
    List<ExlRow> _AssetList;

    public ScreenEffectType EffectType = ScreenEffectType.None;

    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        // With None there is nothing to look for, so no effect loads.
        if (EffectType == ScreenEffectType.None)
        {
            return;
        }

        if (_AssetList == null)
        {
            _AssetList = new List<ExlRow>();
        }

        int effectType = -10;
        int findType = (int)EffectType;

        for (int i = 0; i < ExlDataMgr.ResourcesData.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.ResourcesData.GetRowByIndex(i);

            if (line == null)
                continue;

            // int.Parse throws if a row's function field is not numeric.
            effectType = int.Parse(line.GetRowField(ExlField_Resources.Function).ToString());

            if (effectType != findType)
                continue;

            _AssetList.Add(line);
        }

        // Two extra slots past the end of the list give a chance of no effect. With 3 matches the
        // range is 0 to 4, so 3 and 4 (two in five) load nothing. With no matches the pick is 0 or
        // 1, and nothing loads.
        int newIndex = UnityEngine.Random.Range(0, _AssetList.Count + 2);


        if (newIndex >= _AssetList.Count)
        {
            return;
        }

        LoadEffectAsset(_AssetList[newIndex]);
    }

    public void LoadEffectAsset(int resId)
    {
        // Resource ids of zero or below are ignored.
        if (resId <= 0)
        {
            return;
        }

        Resource.SetResAndInit(resId, 0, EResourceState.E_Normal);

        SetResourceSortLayer("ScreenEffect");
    }

    public void LoadEffectAsset(ExlRow line)
    {

        if (line == null)
        {
            return;
        }

        Resource.SetResAndInit(line, 0, EResourceState.E_Normal);

        SetResourceSortLayer("ScreenEffect");


    }

    public void SetResourceSortLayer(string tagLayer)
    {
        ResSortLayer.InitLayer(tagLayer);
    }
}
