/// <summary>
/// 飞机工厂的提示（MessageTotalMgr.PushMessage的消息id）
/// </summary>
public static class PromptType
{
	/// <summary>
	/// Each value is a message id. Changing one changes which prompt every user of the constant
	/// shows.
	/// </summary>
	public const int WORN_FACTORY_WORKING = 3036;
	public const int ADD_UP_FLOAT_ERROR_PROMPT = 3037;
	public const int NO_ENOUGH_RESEARCH_ITEM = -10106;
}
