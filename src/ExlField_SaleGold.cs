/// <summary>
/// 钻石定价活动表(FL_PromotionPay_Gold)
/// </summary>
public class ExlField_SaleGold
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :累计充值金额
    /// </summary>
    public static readonly int PayAmount;
    /// <summary>
    /// 3 :最后一次充值时间
    /// </summary>
    public static readonly int LastPayTime;
    /// <summary>
    /// 4 :活动分组
    /// </summary>
    public static readonly int PayGroup;
    /// <summary>
    /// 5 :活动持续时间
    /// </summary>
    public static readonly int Duration;
    /// <summary>
    /// 6 :商品icon
    /// </summary>
    public static readonly int Goods_Icon;

    /// <summary>
    /// Fills the six pricing column indices from ExlDataMgr.SaleGold by name on the first use of
    /// the class. With a null table, every index keeps its default 0, and any row read through
    /// these fields passes index 0.
    /// </summary>
    static ExlField_SaleGold()
    {
        ExlData exlData = ExlDataMgr.SaleGold;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("PayAmount", out PayAmount);
            exlData.GetFieldByName("LastPayTime", out LastPayTime);
            exlData.GetFieldByName("PayGroup", out PayGroup);
            exlData.GetFieldByName("Duration", out Duration);
            exlData.GetFieldByName("Goods_Icon", out Goods_Icon);
        }
    }
}
