/// <summary>
/// 进化窗口（打开时由EvolutionMgr初始化）
/// </summary>
public class EvolutionUI : ComponentBase
{
	public bool Inited { get; private set; }

	public void InitEvolutionUI()
	{
		Inited = true;
	}
}
