/// <summary>
/// Client channels (GamePlayerConfig.ClientChannel) that the store checks.
/// </summary>
public enum EM_GAMECHANNEL_EX
{
	IOS = 1,
	YYB,
}
