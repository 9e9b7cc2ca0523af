/*
 * Fills a grid with the inputs for making one piece of equipment: the silver cost from field 13 of
 * EquipMentMakingUI.LineRow, then the four material ids from fields 5, 7, 9 and 11. Owned exact
 * materials are placed first. Owned higher-level materials with the same MaterialID then stand in
 * for missing ones, and ids still missing are shown as placeholders. Awake reads LineRow without a
 * null check, so it must be set before this object wakes.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MaterialItemList : MonoBehaviour
{
    #region ui绑定
    public GameObject grid;
    public UIButton CraftBtn;
    #endregion

    #region 属性
    GameObject obj;
    GameObject EquipMnetMaterialStr;
    ExlRow Line;
    #endregion
    /// <summary>
    /// 初始化窗体
    /// </summary>
    void Awake()
    {
        Line = EquipMentMakingUI.LineRow;
        EquipMnetMaterialStr = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentItemUI");
        Init();
    }

    public void Init()
    {
            int index = 0;



            var silver = Line.GetRowField(13).ToString();
            obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
            EquipMentItemUI ItemIcon = obj.GetComponent<EquipMentItemUI>();
            ItemIcon.InitSilver(silver);

            List<int> ItemList = new List<int>();
            for (int i = 5; i < 12; i += 2)//不通用的
            {
                string str = Line.GetRowField(i).ToString();
                ItemList.Add(int.Parse(str));
            }

            // Each owned unit fills at most one matching entry, since one occurrence is removed
            // per unit; a recipe listing an id twice needs num of 2 or more to fill both.
            foreach (PBItem materialItem in Game.EquipmentMgr.EquipmentMakingList)
            {
                for (int n = 0; n < materialItem.num && ItemList.Contains(materialItem.item_id); n++)
                {
                    index++;
                    ItemList.Remove(materialItem.item_id);
                    var matrow = ExlDataMgr.Material.GetRowById(materialItem.item_id);
                    if (matrow != null)
                    {
                        obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
                        EquipMentItemUI ItemMaterialList = obj.GetComponent<EquipMentItemUI>();
                        ItemMaterialList.Init(matrow);

                    }
                }
            }
        
        // GetMaterial runs only while some entry is missing, and CraftBtn is set only there.
        if (ItemList.Count != 0)
        {
            GetMaterial(ItemList, index);
        }


        // Entries still in ItemList after substitution are shown through InitMaterial.
        if (index < 4)//添加没有的
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ExlRow itemid = ExlDataMgr.Material.GetRowById(ItemList[i]);
                if (itemid != null)
                {
                    obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
                    EquipMentItemUI ItemMaterialList = obj.GetComponent<EquipMentItemUI>();
                    ItemMaterialList.InitMaterial(itemid);

                }
            }
        }

    }

    /// <summary>
    /// 用高转材料
    /// </summary>
    /// <param name="ItemList"></param>
    /// <param name="num"></param>
    private void GetMaterial(List<int> ItemList, int num)
    {
        // index starts at the count of exact matches already placed and counts every accepted
        // substitute.
        int index = num;
        //遍历材料背包
        foreach (PBItem materialItem in Game.EquipmentMgr.EquipmentMakingList)
        {
            var item = ExlDataMgr.Material.GetRowById(materialItem.item_id);
            if (item == null)
            {
                continue;
            }
            //不通用
            var Id = item.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
            var Level = item.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
            //遍历材料表
            int left = materialItem.num;
            // left limits how many missing entries one owned stack can stand in for.
            for (int i = 0; i < ItemList.Count && left > 0; i++)
            {
                var Row = ExlDataMgr.Material.GetRowById(ItemList[i]);
                if (Row == null)
                {
                    continue;
                }
                //不通用
                var ID = Row.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
                // A substitute needs the same MaterialID and a strictly higher MaterialLevel:
                // owned level 3 can replace a needed level 1 or 2, but not 3.
                var level = Row.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
                //转材料
                if (Id == ID && int.Parse(Level) > int.Parse(level))
                {
                    index++;
                    left--;
                    // Once index passes 4, a match is still counted but not placed.
                    if (index <= 4)
                    {
                        // Each owned unit stands in for one missing slot at most; the next
                        // entry moves into i and is checked again.
                        ItemList.Remove(ItemList[i]);
                        i--;
                        obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
                        EquipMentItemUI ItemMaterialList =
                            obj.GetComponent<EquipMentItemUI>();
                        ItemMaterialList.Init(Row);
                    }
                }
            }
        }
        // CraftBtn is enabled only when exact and substituted materials total exactly four, for
        // example 2 exact plus 2 substitutes.
        if (index == 4)
        {
            CraftBtn.isEnabled = true;
        }
        else
        {
            CraftBtn.isEnabled = false;
        }

    }

}
