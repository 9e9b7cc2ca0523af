
/// <summary>
/// Looks up the column positions of the BlackGoods table by name, once, in the static constructor,
/// and keeps them as static indices for reading that table's row fields. If the table is null,
/// every index keeps the default 0.
/// </summary>
public class ExlField_BlackGoods
{
	public static readonly int BlackGoodsID;

	public static readonly int Quality;

	public static readonly int IFShow;

	public static readonly int ItemID;

	public static readonly int ItemNUM;

	public static readonly int CostType;

	public static readonly int CostNUM;

	public static readonly int Original;
    static ExlField_BlackGoods()
    {
        ExlData ex = ExlDataMgr.BlackGoods;

        if (ex != null)
        {
            ex.GetFieldByName("BlackGoodsID", out BlackGoodsID);
            ex.GetFieldByName("Quality", out Quality);
            ex.GetFieldByName("IFShow", out IFShow);
            ex.GetFieldByName("ItemID", out ItemID);
            ex.GetFieldByName("ItemNUM", out ItemNUM);
            ex.GetFieldByName("CostType", out CostType);
            ex.GetFieldByName("CostNUM", out CostNUM);
            ex.GetFieldByName("Original", out Original);

        }
    }
}
