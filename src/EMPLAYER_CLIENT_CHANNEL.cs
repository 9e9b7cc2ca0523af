/// <summary>
/// 客户端渠道（GamePlayerConfig.ClientChannel）
/// As CvGoldBuyItem and ExlField_CVData read the same goods columns: 1 Goods_ID_IOS, 2 Goods_ID.
/// </summary>
public enum EMPLAYER_CLIENT_CHANNEL
{
	IOS = 1,
	UC = 2,
}
