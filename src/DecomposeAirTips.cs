/// <summary>
/// 飞机分解的确认提示：记下要分解的飞机
/// </summary>
public class DecomposeAirTips : ComponentBase
{
	public int PlaneProduceId { get; private set; }

	public void InitDecomposeAirTips(int planeProduceId)
	{
		PlaneProduceId = planeProduceId;
	}
}
