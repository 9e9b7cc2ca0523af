/*
 * Shows one material in an upgrade cost list. Init reads a level-up or quality-up row, picks the
 * nth material id and count from '|'-separated lists, and hides the object when the row, the id or
 * the item row is missing. Otherwise it fills the base NeedItemUI display and an optional extra
 * label. ClickBuyItem opens tips for the stored material and count.
 */
using UnityEngine;

public class EquipUpgradeMaterItemUI : NeedItemUI
{
    /// <summary>
    /// 消耗的材料id
    /// </summary>
    private int _ItemId;
    /// <summary>
    /// 消耗的材料数量
    /// </summary>
    private int _ItemCount;
    /// <summary>
    /// 增加的特殊装备数
    /// </summary>
    public UILabel PlusLab;

    /// <summary>
    /// Parallel arrays split from the table strings; position k of materials pairs with position k
    /// of MaterialNums.
    /// </summary>
    private string[] materials;
    private string[] MaterialNums;
    /// <summary>
    /// 初始化左下角 需求消耗描述
    /// </summary>
    /// <param name="row"></param>
    /// <param name="itemIndex"> 需求的第几个道具</param>
    /// <param name="type">1 装备升级， 2装备 品质升级</param>
    public void Init(ExlRow row, int itemIndex, int type = 1,int curSelectIndex = 0)
    {
        // The object hides itself when there is no row, no material at this index, or no Item row,
        // so unused slots vanish.
        if (row == null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }

        // Sets _ItemId and _ItemCount; an itemIndex outside 1 to 3 leaves the values from the
        // previous call.
        GetNeedItemInfo(row,itemIndex, type,curSelectIndex);

        if (_ItemId < 1)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        ExlRow line1 = ExlDataMgr.Item.GetRowById(_ItemId);
        if (line1 == null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        // A value of "0" hides the extra label; any other string is shown as given.
        var plusString = ExlField_CVEquipment.GetNewStrengthenById(_ItemId);
        if (plusString == "0")
        {
            PlusLab.gameObject.SetActive(false);
        }
        else
        {
            PlusLab.gameObject.SetActive(true);
            PlusLab.text = plusString;
        }
        InitItemInfo(line1, _ItemCount);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 获取材料
    /// </summary>
    /// <param name="row">材料的ExlRow</param>
    /// <param name="itemIndex">需求的第几个道具</param>
    /// <param name="type">1 装备升级， 2装备 品质升级</param>
    /// <param name="curSelectIndex">当前选择柱子的index</param>
    private void GetNeedItemInfo(ExlRow row, int itemIndex, int type,int curSelectIndex = 0)
    {
        //装备升级所需材料
        if (type == 1)
        {
            // For type 1 the lists are looked up by the row's equipment id and indexed by
            // curSelectIndex, e.g. "101|102" with itemIndex 2 picks 102.
            materials = ExlField_EquipmentLevelUp.GetNeedMaterialById((int)row.GetRowField(ExlField_EquipmentLevelUp.EquipmentID))[curSelectIndex].Split('|');
            MaterialNums = ExlField_EquipmentLevelUp.GetMaterialNumById((int)row.GetRowField(ExlField_EquipmentLevelUp.EquipmentID))[curSelectIndex].Split('|');
        }
        //装备品质升级所需材料
        if (type == 2)
        {
            // For type 2 the material lists are read straight from the given quality-up row.
            materials = row.GetRowField(ExlField_EquipmentQualityUp.Need_Material).ToString().Split('|');
            MaterialNums = row.GetRowField(ExlField_EquipmentQualityUp.Material_Num).ToString().Split('|');
        }
        //所需材料数量
        if (itemIndex == 1)
        {
            // int.Parse throws if the entry isn't a whole number, and a list shorter than
            // itemIndex throws an index error.
            _ItemId = (int.Parse(materials[0]));
            _ItemCount = (int.Parse(MaterialNums[0]));
        }
        else if (itemIndex == 2)
        {
            _ItemId = (int.Parse(materials[1]));
            _ItemCount = (int.Parse(MaterialNums[1]));
        }
        else if (itemIndex == 3)
        {
            _ItemId = (int.Parse(materials[2]));
            _ItemCount = (int.Parse(MaterialNums[2]));
        }
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    public void ClickBuyItem()
    {
        // Uses the id and count stored by the last Init call.
        AirTipsUI.AddCVEquipmentTips(_ItemId, 40, _ItemCount);
    }
}
