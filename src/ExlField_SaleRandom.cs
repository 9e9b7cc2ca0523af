/// <summary>
/// 随机定价表(FL_PromotionPay_Random)
/// </summary>
public class ExlField_SaleRandom
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :随机组别
    /// </summary>
    public static readonly int RandomGroup;
    /// <summary>
    /// 3 :货币类别
    /// </summary>
    public static readonly int currency;
    /// <summary>
    /// 4 :售卖价格
    /// </summary>
    public static readonly int Cost;
    /// <summary>
    /// 6 :概率
    /// </summary>
    public static readonly int Qrginal_Cost;
    /// <summary>
    /// 7 :道具ID
    /// </summary>
    public static readonly int Item_ID;
    /// <summary>
    /// 8 :道具数量
    /// </summary>
    public static readonly int Item_Count;
    /// <summary>
    /// 9 :权重
    /// </summary>
    public static readonly int Item_WE;
    /// <summary>
    /// 10 :商品ID 
    /// </summary>
    public static readonly int Goods_ID;
    /// <summary>
    /// 11 :苹果充值的商品ID
    /// </summary>
    public static readonly int Goods_ID_IOS;
    /// <summary>
    /// 12 :商品图标
    /// </summary>
    public static readonly int Goods_Icon;
    /// <summary>
    /// 13 :权重
    /// </summary>
    public static readonly int Goods_WE;
    /// <summary>
    /// 14 :商品所属分组
    /// </summary>
    public static readonly int Goods_ShopGroup;
    /// <summary>
    /// 15 :ClientChannel_3_2
    /// </summary>
    public static readonly int ClientChannel_3_2;
    /// <summary>
    /// 16 :ClientChannel_4_2
    /// </summary>
    public static readonly int ClientChannel_4_2;
    /// <summary>
    /// 17 :ClientChannel_5_1
    /// </summary>
    public static readonly int ClientChannel_5_1;

    /// <summary>
    /// Resolves the sixteen column indices from ExlDataMgr.SaleRandom by name. The lookup order
    /// differs from the declaration order, which does not matter because each index comes from its
    /// own column name. Qrginal_Cost is looked up under that exact spelling. A null table leaves
    /// every index at 0.
    /// </summary>
    static ExlField_SaleRandom()
    {
        ExlData exlData = ExlDataMgr.SaleRandom;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("RandomGroup", out RandomGroup);
            exlData.GetFieldByName("currency", out currency);
            exlData.GetFieldByName("Cost", out Cost);
            exlData.GetFieldByName("Qrginal_Cost", out Qrginal_Cost);
            exlData.GetFieldByName("Item_ID", out Item_ID);
            exlData.GetFieldByName("Item_Count", out Item_Count);
            exlData.GetFieldByName("Item_WE", out Item_WE);
            exlData.GetFieldByName("Goods_ID", out Goods_ID);
            exlData.GetFieldByName("Goods_Icon", out Goods_Icon);
            exlData.GetFieldByName("Goods_WE", out Goods_WE);
            exlData.GetFieldByName("Goods_ShopGroup", out Goods_ShopGroup);
            exlData.GetFieldByName("Goods_ID_IOS", out Goods_ID_IOS);
            exlData.GetFieldByName("ClientChannel_3_2", out ClientChannel_3_2);
            exlData.GetFieldByName("ClientChannel_4_2", out ClientChannel_4_2);
            exlData.GetFieldByName("ClientChannel_5_1", out ClientChannel_5_1);
        }
    }


    /// <summary>
    /// Each GetSP getter looks promotionId up as a row id and returns one cell as int. A missing
    /// row gives 0, so an absent row and a configured 0 look the same. This getter returns the
    /// currency cell.
    /// </summary>
    public static int GetSPCurrency(int promotionId)
    {
        ExlRow line = ExlDataMgr.SaleRandom.GetRowById(promotionId);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_SaleRandom.currency);
        }
        return 0;
    }

    /// <summary>
    /// Returns the Item_ID cell, or 0 when the row is missing.
    /// </summary>
    public static int GetSPItemId(int promotionId)
    {
        ExlRow line = ExlDataMgr.SaleRandom.GetRowById(promotionId);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_SaleRandom.Item_ID);
        }
        return 0;
    }
    /// <summary>
    /// Returns the Item_Count cell, or 0 when the row is missing.
    /// </summary>
    public static int GetSPItemCount(int promotionId)
    {
        ExlRow line = ExlDataMgr.SaleRandom.GetRowById(promotionId);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_SaleRandom.Item_Count);
        }
        return 0;
    }

    /// <summary>
    /// Qrginal_Cost is read as int and widened to float on return, so a cell of 30 comes back as
    /// 30f. A missing row gives 0f.
    /// </summary>
    public static float GetSPOrginalAmount(int promotionId)
    {
        int result = 0;
        ExlRow line = ExlDataMgr.SaleRandom.GetRowById(promotionId);
        if (line != null)
        {
            result = (int)line.GetRowField(ExlField_SaleRandom.Qrginal_Cost);
        }
        return result;
    }

    /// <summary>
    /// Returns the Cost cell as int, or 0 when the row is missing.
    /// </summary>
    public static int GetSPAmount(int promotionId)
    {
        ExlRow line = ExlDataMgr.SaleRandom.GetRowById(promotionId);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_SaleRandom.Cost);
        }
        return 0;
    }

    public static int JudgeType(ExlRow line)
    {
        if (line != null)
        {
            int item_id = (int)line.GetRowField(ExlField_SaleRandom.Item_ID);
            if (item_id != 0)
            {
                int item_group = ExlField_Item.GetItemGroup(item_id);
            }
        }
        return 0;
    }
}
