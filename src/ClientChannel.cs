/// <summary>
/// Client channel numbers (GamePlayerConfig.ClientChannel) that the goods-id table tells apart.
/// </summary>
public class ClientChannel
{
	public const int GOOGLEWALLET = 2;
	public const int OppoStore = 8;
}
