/// <summary>
/// 客户端渠道（GamePlayerConfig.ClientChannel）
/// </summary>
public enum EMPLAYER_CLIENT_CHANNEL
{
	IOS,
	UC,
}
