/// <summary>
/// 被攻击提示
/// </summary>
public enum SomeoneAttackMeNum
{
	SomeoneAttackMeTrue,
}
