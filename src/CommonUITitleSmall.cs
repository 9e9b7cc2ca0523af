using UnityEngine;

/// <summary>
/// The title bar on top of a screen: its title, a close button that closes the topmost panel and
/// a help ("strategy") button for the screen's entry in the StrategyId table, shown or hidden.
/// </summary>
public class CommonUITitleSmall : MonoBehaviour
{
	public UILabel TitleLab;

	public GameObject CloseBtn;

	public GameObject StrategyBtn;

	public int StrategyId;

	void Awake()
	{
		if (CloseBtn != null)
		{
			UIEventListener.Get(CloseBtn).onClick = OnCloseClick;
		}
	}

	public void Init(string title, int strategyId = 0, bool showStrategy = true)
	{
		ChangeTitle(title, strategyId, showStrategy);
	}

	public void ChangeTitle(string title, int strategyId = 0, bool showStrategy = true)
	{
		if (TitleLab != null)
		{
			TitleLab.text = title;
		}
		InitStrategyId(showStrategy, strategyId);
	}

	/// <summary>
	/// The help button shows only when asked for and the screen has a strategy entry.
	/// </summary>
	public void InitStrategyId(bool showStrategy, int strategyId)
	{
		StrategyId = strategyId;
		if (StrategyBtn != null)
		{
			StrategyBtn.SetActive(showStrategy && strategyId > 0);
		}
	}

	private void OnCloseClick(GameObject go)
	{
		if (WorldUIMain.Instance != null)
		{
			WorldUIMain.Instance.CloseLastUIPanel();
		}
	}
}
