/*
 * Resolves Pay table column indices once and answers lookups against the table. Goods lookups scan
 * the rows, compare Goods_ID as text and keep only rows whose ClientChannel text equals
 * GamePlayerConfig.ClientChannel, so one goods id can map to a different row per channel. PayID
 * lookups use GetRowById. In the scans the first matching row wins. Each method signals a miss
 * differently: null, an empty string, the text "null", 0 or -1.
 */
using UnityEngine;

public class ExlField_Pay
{
	/// <summary>
	/// 充值ID
	/// </summary>
	public static readonly int PayID;
	/// <summary>
	/// 充值组ID
	/// </summary>
	public static readonly int PayGroupID;
	/// <summary>
	/// 项目ID
	/// </summary>
	public static readonly int Goods_ID;
	/// <summary>
	/// 获取方式0 现获 1 折合金币获取
	/// </summary>
	public static readonly int DealType;
	/// <summary>
	/// 渠道
	/// </summary>
	public static readonly int ClientChannel;
	/// <summary>
	/// 价格
	/// </summary>
	public static readonly int Pay;
	/// <summary>
	/// 获得金币
	/// </summary>
	public static readonly int Getgold;
	/// <summary>
	/// 获得赠品
	/// </summary>
	public static readonly int GetGift;
	/// <summary>
	/// 返利倍率
	/// </summary>
	public static readonly int Bouns_f;
	/// <summary>
	/// 限制条件
	/// </summary>
	public static readonly int Limit;
	/// <summary>
	/// 是否热点 0否 1是
	/// </summary>
	public static readonly int Hot;
	/// <summary>
	/// 该返利额外天数
	/// </summary>
	public static readonly int bouns_d;
	/// <summary>
	/// 该返利额外时间
	/// </summary>
	public static readonly int bouns_d_ts;
	/// <summary>
	/// 界面资源
	/// </summary>
	public static readonly int Res;

	static ExlField_Pay ()
	{
		// If the table is null, every index stays 0.
		ExlData data = ExlDataMgr.Pay;
		if (null != data) {
			data.GetFieldByName ("PayID", out PayID);
			// The column is named "PayGroup" even though the field is PayGroupID.
			data.GetFieldByName ("PayGroup", out PayGroupID);
			data.GetFieldByName ("Goods_ID", out Goods_ID);
			data.GetFieldByName ("DealType", out DealType);
			data.GetFieldByName ("ClientChannel", out ClientChannel);
			data.GetFieldByName ("Pay", out Pay);
			data.GetFieldByName ("Getgold", out Getgold);
			data.GetFieldByName ("GetGift", out GetGift);
			data.GetFieldByName ("Bouns_f", out Bouns_f);

			data.GetFieldByName ("Limit", out Limit);
			data.GetFieldByName ("Hot", out Hot);
			data.GetFieldByName ("bouns_d", out bouns_d);
			data.GetFieldByName ("bouns_d_ts", out bouns_d_ts);
			data.GetFieldByName ("Res", out Res);
		}
	}

	//Goods_ID  充值物品ID
	//DealType 处理类型  0  真实金额购买   1   次级物品购买
	public static ExlRow GetRowByGoodId(string GoodsID, int dealType)
	{
		// dealType and the cells are compared as text, so a cell must render exactly as the int
		// does, for example 1 as "1".
		string type = dealType.ToString();
		string ClientCh = GamePlayerConfig.ClientChannel.ToString();
		for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); i++) {
			ExlRow line = ExlDataMgr.Pay.GetRowByIndex (i);
			// Goods_ID, DealType and ClientChannel must all match.
			if (line != null 
				&& line.GetRowField(ExlField_Pay.Goods_ID).ToString() == GoodsID
				&& line.GetRowField(ExlField_Pay.DealType).ToString() == type
				&& line.GetRowField(ExlField_Pay.ClientChannel).ToString() == ClientCh) 
			{
				return line;
			}
		}
		return null;
	}

	public static string GetPay(string GoodsID)
	{
		// Unlike GetRowByGoodId, this ignores DealType and returns the Pay cell as text from the
		// first row matching goods and channel.
		string ClientCh = GamePlayerConfig.ClientChannel.ToString();
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Pay.GetRowByIndex(i);
            if (line != null
                && line.GetRowField(ExlField_Pay.Goods_ID).ToString() == GoodsID
                && line.GetRowField(ExlField_Pay.ClientChannel).ToString() == ClientCh)
            {
                // Logs the price and the goods id before returning.
                GameDebug.Log("line.GetRowField(Pay).ToString() : " + line.GetRowField(ExlField_Pay.Pay).ToString() + "   GoodsID : " + GoodsID);
                return line.GetRowField(ExlField_Pay.Pay).ToString();
            }
        }
        return string.Empty;
	}

	public static string GetPay_GetGift(int PayID)
	{
		ExlRow line = ExlDataMgr.Pay.GetRowById(PayID);
		if (line != null) {
			return line.GetRowField(ExlField_Pay.GetGift).ToString ();
		}
		// A miss returns the literal text "null", not a null reference, so callers must compare
		// against that string.
		return "null";
	}

    public static int GetPay_GetGold(string productId)
    {
        // Uses the same goods and channel match as GetPay and returns Getgold unboxed as int, or 0
        // when nothing matches.
        string ClientCh = GamePlayerConfig.ClientChannel.ToString();
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Pay.GetRowByIndex(i);
            if (line != null
                && line.GetRowField(ExlField_Pay.Goods_ID).ToString() == productId
                && line.GetRowField(ExlField_Pay.ClientChannel).ToString() == ClientCh)
            {
                GameDebug.Log("(int)line.GetRowField(Getgold) : " + (int)line.GetRowField(ExlField_Pay.Getgold) + "    productId : " + productId);
                return (int)line.GetRowField(ExlField_Pay.Getgold);
            }
        }
        return 0;
    }

	public static string Get_Res(int PayID)
	{
		ExlRow line = ExlDataMgr.Pay.GetRowById(PayID);
		if (line != null) {
			return line.GetRowField(ExlField_Pay.Res).ToString ();
		}
		// A miss returns the text "null".
		return "null";
	}

    public static int GetPayIdByGroupId(int groupId)
    {
        // Ignores channel and deal type, and returns the PayID of the first row in the group, or 0
        // when none matches.
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.Pay.GetRowByIndex(i);
            if(line != null)
            {
                if((int)line.GetRowField(PayGroupID) == groupId)
                {
                    return (int) line.GetRowField(PayID);
                }
            }
        }
        return 0;
    }
    public static ExlRow GetPayRowByGroupIdAndType(int groupId, int dealType)
    {
        string ClientCh = GamePlayerConfig.ClientChannel.ToString();
        string type = dealType.ToString();
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.Pay.GetRowByIndex(i);
            if (line != null)
            {
                // The group is compared as an int, while deal type and channel are compared as
                // text.
                if ((int) line.GetRowField(PayGroupID) == groupId 
                    && line.GetRowField(DealType).ToString() == type
                    && line.GetRowField(ClientChannel).ToString() == ClientCh)
                {
                    return line;
                }
            }
        }
        return null;
    }
    public static int GetLimit(int PayID)
    {
        // Returns -1 when there is no row, otherwise the Limit cell unboxed as int.
        ExlRow line = ExlDataMgr.Pay.GetRowById(PayID);
        if (line != null)
        {
            return (int) line.GetRowField(ExlField_Pay.Limit);
        }
        return -1;
    }
}
