/// <summary>
/// 服务端参数
/// </summary>
public enum ServiceArg
{
	EvolutionLimit = 1647,
}
