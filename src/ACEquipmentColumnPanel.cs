/// <summary>
/// 航母栏
/// </summary>
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Shows the six equipment slots of the carrier whose id is passed to InitColumn, giving each slot
/// an item id, a slot type and an unlock level. Item ids are collected by slot position from
/// Game.CVMgr.RoleAircraftCVEquipList into currentEquipDic, and EquipForGrid then hands them to the
/// EquipmentColumnItem array. The two Game events subscribed in Awake re-run this path for the
/// stored carrier id, but only while the object is active; OnDestroy unsubscribes them.
/// CheckAllInfo opens a details window for the same carrier.
/// </summary>
public class ACEquipmentColumnPanel : MonoBehaviour
{
    /// <summary>
    /// Carrier id last given to InitColumn; 0 means no carrier, and SetEquipGrid then refreshes
    /// nothing.
    /// </summary>
    int productId;
    int equip1_Info;
    int equip2_Info;
    int equip3_Info;
    int equip4_Info;
    int equip5_Info;
    int equip6_Info;

    /// <summary>
    /// Slot widgets indexed by position minus one, so position 1 is element 0 and position 6 is
    /// element 5.
    /// </summary>
    public EquipmentColumnItem[] EquipCloumnArray;

    /// <summary>
    /// Unlock level for each slot, taken from the '|'-separated config value 190; EquipForGrid uses
    /// it only when it has at least 6 parts.
    /// </summary>
    string[] deblockingLevel;//解锁等级

    /// <summary>
    /// 所有配件信息
    /// </summary>
    private Dictionary<int, int> currentEquipDic = new Dictionary<int, int>();

    public UILabel check;
    void Awake()
    {
        Singleton<Game>.Instance.onUpdateCVEquipEvent += UpdateCVEquip;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;

        check.text = "[u]"+ ExlDataMgr.GetText(2000671) + "[/u]";
        // Split once here, so a config value read later is not picked up until the panel is
        // created again.
        deblockingLevel = ExlField_GameConfig.GetArg3(190).Split('|');
        // Seeds keys 1 to 6 so that EquipForGrid finds every slot key even before any equipment
        // data arrives.
        if(!currentEquipDic.ContainsKey(1))
        {
            currentEquipDic.Add(1, equip1_Info);
        }
        if (!currentEquipDic.ContainsKey(2))
        {
            currentEquipDic.Add(2, equip2_Info);
        }
        if (!currentEquipDic.ContainsKey(3))
        {
            currentEquipDic.Add(3, equip3_Info);
        }
        if (!currentEquipDic.ContainsKey(4))
        {
            currentEquipDic.Add(4, equip4_Info);
        }
        if (!currentEquipDic.ContainsKey(5))
        {
            currentEquipDic.Add(5, equip5_Info);
        }
        if (!currentEquipDic.ContainsKey(6))
        {
            currentEquipDic.Add(6, equip6_Info);
        }
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.onUpdateCVEquipEvent -= UpdateCVEquip;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }

    /// <summary>
    /// 更新航母配件信息
    /// </summary>
    public void UpdateCVEquip()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();
        if (currentEquipDic.Count > 0)
        {
            // Writes 0 under each key from 0 up to Count minus 1; the indexer adds any key that is
            // missing. SetEquipGrid then overwrites the positions that have an entry in the list.
            for (int i = 0; i < currentEquipDic.Count; i++)
            {
                currentEquipDic[i] = 0;
            }
        }
        SetEquipGrid(productId);
    }
    public void UpdateCV(S2CAirCraftCarrier info)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        // The received message is not read; the slots are rebuilt from the carrier manager's list
        // for the stored id.
        InitColumn(productId);
    }

    /// <summary>
    /// 初始化配件栏
    /// </summary>
    public void InitColumn(int ACid)
    {
        productId = ACid;
        if(currentEquipDic.Count > 0)
        {
            for (int i = 0; i < currentEquipDic.Count; i++)
            {
                currentEquipDic[i] = 0;
            }
        }

        SetEquipGrid(productId);
    }

    /// <summary>
    /// 给配件栏赋值
    /// </summary>
    private void SetEquipGrid(int productId)
    {
        if(productId == 0)
        {
            return;
        }

        for (int i = 0; i < Game.CVMgr.RoleAircraftCVEquipList.Count; i++)
        {
            if (productId != Game.CVMgr.RoleAircraftCVEquipList[i].produceId)
            {
                continue;
            }
            // Only positions 1 to 6 match here, so list entries with any other pos are skipped.
            // For example, an entry with pos 3 and itemId 5012 sets currentEquipDic[3] to 5012.
            for (int j = 1; j <= 6; j++)
            {
                int pos = Game.CVMgr.RoleAircraftCVEquipList[i].pos;
                if (pos == j)
                {
                    if (currentEquipDic.ContainsKey(pos))
                    {
                        currentEquipDic[pos] = Game.CVMgr.RoleAircraftCVEquipList[i].itemId;
                    }
                    else
                    {
                        currentEquipDic.Add(pos,Game.CVMgr.RoleAircraftCVEquipList[i].itemId);
                    }
                    break;
                }
            }
        }

        EquipForGrid();
    }

    /// <summary>
    /// 对每个配件栏赋值
    /// </summary>
    public void EquipForGrid()
    {
        // Each slot k (1 to 6) gets its item id, a fixed slot type and unlock level
        // deblockingLevel[k-1]. int.Parse throws if that part is not a number.
        if (currentEquipDic.ContainsKey(1) && deblockingLevel.Length >= 6)
        {
            EquipCloumnArray[0].InitEquip(currentEquipDic[1], EquipmentOfType.Guided, productId, int.Parse(deblockingLevel[0]));
        }
        if (currentEquipDic.ContainsKey(2) && deblockingLevel.Length >= 6)
        {
            EquipCloumnArray[1].InitEquip(currentEquipDic[2], EquipmentOfType.Facility, productId, int.Parse(deblockingLevel[1]));
        }
        if (currentEquipDic.ContainsKey(3) && deblockingLevel.Length >= 6)
        {
            EquipCloumnArray[2].InitEquip(currentEquipDic[3], EquipmentOfType.Fish, productId, int.Parse(deblockingLevel[2]));
        }
        if (currentEquipDic.ContainsKey(4) && deblockingLevel.Length >= 6)
        {
            EquipCloumnArray[3].InitEquip(currentEquipDic[4], EquipmentOfType.Ejector, productId, int.Parse(deblockingLevel[3]));
        }
        if (currentEquipDic.ContainsKey(5) && deblockingLevel.Length >= 6)
        {
            EquipCloumnArray[4].InitEquip(currentEquipDic[5], EquipmentOfType.Phalanx, productId, int.Parse(deblockingLevel[4]));
        }
        if (currentEquipDic.ContainsKey(6) && deblockingLevel.Length >= 6)
        {
            EquipCloumnArray[5].InitEquip(currentEquipDic[6], EquipmentOfType.Radar, productId, int.Parse(deblockingLevel[5]));
        }
    }

    /// <summary>
    /// 查看配件面板
    /// </summary>
    public void CheckAllInfo()
    {
        ComponentBase compent = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/Equipmentdetails", -500);
        // Stops here if the window did not open, so InitInfo is not called on null.
        if (compent == null) return;
        compent.GetComponent<EquipmentDetailsPanel>().InitInfo(productId);
    }
}
