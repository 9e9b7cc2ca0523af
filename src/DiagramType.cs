/// <summary>
/// 图示的种类
/// </summary>
public enum DiagramType
{
	AirInfo,
}
