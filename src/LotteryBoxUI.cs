using System.Collections.Generic;
using net_pb;

/// <summary>
/// The chest panel that the lottery wheel opens when it stops on a chest: shows the chests that
/// LotteryMgr holds (BoxList) and refreshes when the server sends them again.
/// </summary>
public class LotteryBoxUI : ComponentBase
{
	public List<S2CTurnChest> Boxes = new List<S2CTurnChest>();
	public int OpenedCount;

	public void InitLotteryBoxUI()
	{
		Singleton<Game>.Instance.LotteryBoxInfoResp -= ShowBoxes;
		Singleton<Game>.Instance.LotteryBoxInfoResp += ShowBoxes;
		ShowBoxes();
	}

	public void DoReset()
	{
		OpenedCount = 0;
	}

	void ShowBoxes()
	{
		Boxes.Clear();
		Boxes.AddRange(Game.LotteryMgr.BoxList);
	}

	void OnDestroy()
	{
		Singleton<Game>.Instance.LotteryBoxInfoResp -= ShowBoxes;
	}
}
