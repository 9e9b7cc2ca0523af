/*
 * Resolves PayReward column indices once and provides getters that read them. GetPay(int),
 * GetPay_GetGift, GetEndTime, Get_Res and Get_Reward add 2000 to the PayID before calling
 * GetRowById. GetIfShow and GetHeading pass the id to GetRowById unchanged, and GetRowByID matches
 * it against the PayID column without the offset. Goods-id lookups scan rows and match Goods_ID,
 * ClientChannel and DealType. They compare DealType either to GamePlayerConfig.Platform or to a
 * deal type passed in. Misses return 0, an empty string, the text "null" or null.
 */
using UnityEngine;

public class ExlField_PayReward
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
	//"现价"
	public static readonly int Pay;
    public static readonly int Effect; //特效限定
    //"热点标签"
	public static readonly int Heading;
	//"原价"
	public static readonly int Pay_Should;
	/// <summary>
	/// 获得金币
	/// </summary>
	public static readonly int Getgold;
	/// <summary>
	/// 获得赠品
	/// </summary>
	public static readonly int GetGift;
	/// <summary>
	/// 获得组ID
	/// </summary>
	public static readonly int Reward;
	/// <summary>
	/// 购买的起始时间
	/// </summary>
	public static readonly int Starting_time;
	/// <summary>
	/// 该返利额外时间
	/// </summary>
	public static readonly int Reward_ts;
	/// <summary>
	/// 界面资源
	/// </summary>
	public static readonly int Res;
	/// <summary>
	/// 购买次数限制
	/// </summary>
	public static readonly int CarrierR;
	/// <summary>
	/// 条件
	/// </summary>
	public static readonly int Reward_cnd;
	/// <summary>
	/// 条件数量
	/// </summary>
	public static readonly int Reward_cndnum;
	/// <summary>
	/// 限时购买结束时距
	/// </summary>
	public static readonly int Reward_hour;
	/// <summary>
	/// 限时购买开启时拒
	/// </summary>
	public static readonly int Reward_limit;
	/// <summary>
	/// 限时要实时检测的类型
	/// </summary>
	public static readonly int Reward_status;
	/// <summary>
	/// 页签显示图标信息
	/// </summary>
	public static readonly int Reward_text;
	/// <summary>
	/// 特殊条件
	/// </summary>
	public static readonly int Reward_special;
	/// <summary>
	/// 限时显示顺序
	/// </summary>
	public static readonly int Reward_order;
	/// <summary>
	/// 售价系数
	/// </summary>
	public static readonly int Reward_bonus;

    /// <summary>
    /// 礼包类型 0普通礼包 1会员礼包
    /// </summary>
    public static readonly int GiftType;
    //是否自动开启 0:不自动开启,1:自动开启
    public static readonly int AutoOpen;
    //礼包顶部特征图标
    public static readonly int TopIcon;

    //绑定礼包buildId
    public static readonly int BuildingId;

    //礼包是否赠送
    public static readonly int IfPresent;
	
    //礼包是否显示，如果为1表示任何情况下显示
    public static readonly int IfShow;

    static ExlField_PayReward ()
	{
		// If the table is null, every index stays 0.
		ExlData data = ExlDataMgr.PayReward;
		if (null != data) {
			data.GetFieldByName ("PayID", out PayID);
			// The column is named "PayGroup" even though the field is PayGroupID.
			data.GetFieldByName ("PayGroup", out PayGroupID);
			data.GetFieldByName ("Goods_ID", out Goods_ID);
			data.GetFieldByName ("DealType", out DealType);
			data.GetFieldByName ("ClientChannel", out ClientChannel);
			data.GetFieldByName ("Pay", out Pay);
		    data.GetFieldByName("Effect", out Effect);
			data.GetFieldByName ("Heading", out Heading);
			data.GetFieldByName ("Pay_Should", out Pay_Should);
			data.GetFieldByName ("Getgold", out Getgold);
			data.GetFieldByName ("GetGift", out GetGift);
			data.GetFieldByName ("Reward", out Reward);
			data.GetFieldByName ("Starting_time", out Starting_time);
			data.GetFieldByName ("Reward_ts", out Reward_ts);
			data.GetFieldByName ("Res", out Res);
			data.GetFieldByName ("CarrierR", out CarrierR);
			data.GetFieldByName ("Reward_cnd", out Reward_cnd);
			data.GetFieldByName ("Reward_cndnum", out Reward_cndnum);
			data.GetFieldByName ("Reward_hour", out Reward_hour);
			data.GetFieldByName ("Reward_limit", out Reward_limit);
			data.GetFieldByName ("Reward_status", out Reward_status);
			data.GetFieldByName ("Reward_text", out Reward_text);
			data.GetFieldByName ("Reward_special", out Reward_special);
			data.GetFieldByName ("Reward_order", out Reward_order);
			data.GetFieldByName ("Reward_bonus", out Reward_bonus);
		    data.GetFieldByName("GiftType", out GiftType);
		    data.GetFieldByName("AutoOpen", out AutoOpen);
		    data.GetFieldByName("TopIcon", out TopIcon);
            data.GetFieldByName("BuildingId", out BuildingId);
            data.GetFieldByName("IfPresent", out IfPresent);
            data.GetFieldByName("IfShow", out IfShow);
		}
	}

    /// <summary>
    /// Uses PayID as given, without the 2000 offset, and returns 0 when there is no row.
    /// </summary>
    public static int GetIfShow(int PayID)  // 礼包是否显示
    {
        ExlRow line = ExlDataMgr.PayReward.GetRowById(PayID);
        if (line != null)
        {
            return (int)line.GetRowField(IfShow);
        }
        return 0;
    }

    public static int GetPay(int PayID)
    {
        // For example, PayID 5 reads row 2005, so passing an id that already includes 2000 reads
        // row 4005.
        PayID += 2000;
        ExlRow line = ExlDataMgr.PayReward.GetRowById(PayID);
        if (line != null)
        {
            return (int)line.GetRowField(ExlField_PayReward.Pay);
        }
        return 0;
    }

	public static string GetPay(string GoodsID)
	{
	    // The DealType cell is compared to the text of GamePlayerConfig.Platform, so the row
	    // chosen depends on the platform setting as well as the channel.
	    string channel = GamePlayerConfig.ClientChannel.ToString();
	    string platform = GamePlayerConfig.Platform.ToString();
		for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++) {
			ExlRow line = ExlDataMgr.PayReward.GetRowByIndex (i);
		    if (line != null
		        && line.GetRowField(Goods_ID).ToString() == GoodsID
		        && line.GetRowField(ClientChannel).ToString() == channel
                && line.GetRowField(DealType).ToString() == platform) {
		        // Logs the price and the goods id before returning.
		        GameDebug.Log("field_payreward.GetPay (Pay).ToString () : " + line.GetRowField (ExlField_PayReward.Pay).ToString() + "    GoodsID : "+GoodsID);
		        return line.GetRowField(ExlField_PayReward.Pay).ToString();
		    }
		}
		return string.Empty;
	}

    public static string GetPay_GetGift(int PayID)
    {
        // With the offset applied, an id of 5 reads row 2005, and a miss returns the text "null".
        PayID += 2000;
        ExlRow line = ExlDataMgr.PayReward.GetRowById(PayID);
        if (line != null)
        {
            return line.GetRowField(ExlField_PayReward.GetGift).ToString();
        }
        return "null";
    }

    public static int GetPay_GetGold(string goodsId)
    {
        // Uses the same goods, channel and platform match as GetPay(string) and returns Getgold
        // unboxed as int, or 0 when nothing matches.
        string channel = GamePlayerConfig.ClientChannel.ToString();
        string platform = GamePlayerConfig.Platform.ToString();
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (line != null
                && line.GetRowField(Goods_ID).ToString() == goodsId
                && line.GetRowField(ClientChannel).ToString() == channel
                && line.GetRowField(DealType).ToString() == platform)
            {
                GameDebug.Log("GetPay_GetGold (int)line.GetRowField(Getgold) :  " + (int)line.GetRowField(ExlField_PayReward.Getgold) + "    goodsId : " + goodsId);
                return (int)line.GetRowField(ExlField_PayReward.Getgold);
            }
        }
        return 0;
    }

    public static string GetHeading(int PayID)
    {
        // There is no offset here, so the caller passes the full row id. A miss returns an empty
        // string.
        ExlRow line = ExlDataMgr.PayReward.GetRowById(PayID);
        if (line != null)
        {
            return line.GetRowField(ExlField_PayReward.Heading).ToString();
        }
        return string.Empty;
    }

    public static string GetEndTime(int PayID)
    {
        // Reads Reward_ts from the offset row, and a miss returns the text "null".
        PayID += 2000;
        ExlRow line = ExlDataMgr.PayReward.GetRowById(PayID);
        if (line != null)
        {
            return line.GetRowField(ExlField_PayReward.Reward_ts).ToString();
        }
        return "null";
    }

    public static string Get_Res(int PayID)
    {
        // Reads Res from the offset row, and a miss returns the text "null".
        PayID += 2000;
        ExlRow line = ExlDataMgr.PayReward.GetRowById(PayID);
        if (line != null)
        {
            return line.GetRowField(ExlField_PayReward.Res).ToString();
        }
        return "null";
    }

    public static string Get_Reward(int PayID)
    {
        // Reads the Reward cell as text from the offset row, and a miss returns the text "null".
        PayID += 2000;
        ExlRow line = ExlDataMgr.PayReward.GetRowById(PayID);
        if (line != null)
        {
            return line.GetRowField(ExlField_PayReward.Reward).ToString();
        }
        return "null";
    }

    public static int GetPayIdByGroupId(int groupId)
    {
        // Returns the PayID cell exactly as stored for the first row in the group, or 0 when none
        // matches.
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_PayReward.PayGroupID) == groupId)
                {
                    return (int)line.GetRowField(ExlField_PayReward.PayID);
                }
            }
        }
        return 0;
    }

    public static ExlRow GetRowByID(int id)
    {
        // Compares the PayID cell to id with no offset, and returns null when nothing matches.
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_PayReward.PayID) == id)
                {
                    return line;
                }
            }
        }
        return null;
    }

    public static ExlRow GetRowByGoodId(string GoodsID, int dealType)
	{
		// Here DealType is compared to the dealType argument rather than to the platform, and the
		// channel must also match.
		string type = dealType.ToString();
		string ClientCh = GamePlayerConfig.ClientChannel.ToString();
		for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++) {
			ExlRow line = ExlDataMgr.PayReward.GetRowByIndex(i);
		    if (line != null
		        && line.GetRowField(ExlField_PayReward.Goods_ID).ToString() == GoodsID
		        && line.GetRowField(ExlField_PayReward.DealType).ToString() == type
		        && line.GetRowField(ExlField_PayReward.ClientChannel).ToString() == ClientCh)
		    {
		        // Logs the matched PayID, the goods id and the deal type before returning the row.
		        GameDebug.Log("GetRowByGoodId line :  " + line.GetRowField(ExlField_PayReward.PayID).ToString() + "    GoodsID : " + GoodsID + "    dealType : " + dealType);
		        return line;
		    }
		}
		return null;
	}
}
