using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// The own power area window: one PowerAreaBuiildingItem per building that PowerAreaMgr holds.
/// Instance is set while the window exists, so other windows can refresh it when they close.
/// </summary>
public class PowerAreaUI : ComponentBase
{
    public static PowerAreaUI Instance;
    public GameObject Parents;
    public BoxCollider Box;
    private Vector3 _BoxSize;
    private GameObject _ItemPrefab;
    private List<PowerAreaBuiildingItem> _Items = new List<PowerAreaBuiildingItem>();

    void Awake()
    {
        Instance = this;
        _ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaBuiildingItem", false, true) as GameObject;
        if (Box != null)
        {
            _BoxSize = Box.size;
        }
        InitPowerAreaUI();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Puts the drag box back to the size it had when the window opened.
    /// </summary>
    public void ResetBoxSize()
    {
        if (Box != null)
        {
            Box.size = _BoxSize;
        }
    }

    /// <summary>
    /// Pooled items are reused in order; items beyond the building count are hidden.
    /// </summary>
    public void InitPowerAreaUI()
    {
        List<PBPeculiarBuildInfo> buildings = Game.PowerAreaMgr.BuildingList;
        for (int i = 0; i < buildings.Count; ++i)
        {
            if (i == _Items.Count)
            {
                _Items.Add(NGUITools.AddChild(Parents, _ItemPrefab).GetComponent<PowerAreaBuiildingItem>());
            }
            PowerAreaBuiildingItem item = _Items[i];
            item.gameObject.SetActive(true);
            item.BuildingID = buildings[i].buildId;
            item.InitBuildingItem(ExlField_AbilityAreaBuiding.GetLineByBuildingId(buildings[i].buildId));
            item.InitPowerAreaBuiildingItem(buildings[i]);
        }
        for (int i = buildings.Count; i < _Items.Count; ++i)
        {
            _Items[i].gameObject.SetActive(false);
        }
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        Game.PowerAreaMgr.CloseAndUnloadAll();
    }
}
