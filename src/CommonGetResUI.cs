/*
 * A purchase window that lists resources or items to buy with a total gold cost. It calls the
 * caller's GetBueRes callback on purchase and then closes. Each Init method stores the callback,
 * fills up to four CommonGetResItem slots, sums the gold into CostGold and repositions the grid.
 * ClickBuyRes reads that total.
 */
using UnityEngine;

public class CommonGetResUI : ComponentBase
{
	public delegate void GetBueRes();

	[SerializeField]
	public UILabel Title;

	[SerializeField]
	public UILabel Subhead;

	[SerializeField]
	public UILabel CostGoldLabel;

	private int CostGold;

	[SerializeField]
	public CommonGetResItem[] GetResItem;

	[SerializeField]
	public UIGrid grid;

	private CommonGetResUI.GetBueRes GetBueResEve;

	public void InitCommonGetResUI(int elect, int oil, int u, CommonGetResUI.GetBueRes getreseve, string text)
	{
		this.GetBueResEve = getreseve;
		this.Title.text = text;
		this.Subhead.text = ExlDataMgr.GetText(2000505, null);
		// Four slots are required. Slots 0 to 2 show the WOOD, STONE and SILVER amounts, and slot
		// 3 is hidden.
		if (this.GetResItem.Length < 4)
		{
			return;
		}
		this.GetResItem[3].gameObject.SetActive(false);
		this.CostGold = 0;
		// Only positive amounts add to the total. For example, elect 0 adds nothing, and its slot
		// hides itself.
		if (oil > 0)
		{
			this.CostGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, oil);
		}
		if (elect > 0)
		{
			this.CostGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, elect);
		}
		if (u > 0)
		{
			this.CostGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, u);
		}
		this.CostGoldLabel.text = GameCoinUtil.ToQianFenHaoString(this.CostGold);
		this.GetResItem[0].InitCommonGetResItem(CostTypes.WOOD, elect);
		this.GetResItem[1].InitCommonGetResItem(CostTypes.STONE, oil);
		this.GetResItem[2].InitCommonGetResItem(CostTypes.SILVER, u);
		this.grid.Reposition();
	}

	public void InitCommonGetItem(int item1, int count1, int item2, int count2, int item3, int count3, CommonGetResUI.GetBueRes getItemeve, string text, int u = 0, CostTypes costTypes = CostTypes.SILVER)
	{
		this.Title.text = text;
		this.Subhead.text = ExlDataMgr.GetText(2000519, null);
		this.GetBueResEve = getItemeve;
		if (this.GetResItem.Length < 3)
		{
			return;
		}
		this.CostGold = 0;
		if (count1 > 0)
		{
			this.CostGold += ExlField_Item.GetItemCost(item1) * count1;
		}
		if (count2 > 0)
		{
			this.CostGold += ExlField_Item.GetItemCost(item2) * count2;
		}
		if (count3 > 0)
		{
			this.CostGold += ExlField_Item.GetItemCost(item3) * count3;
		}
		// Unlike the items, this cost is added even when u is 0. Slot 3 is shown only for a
		// positive u.
		this.CostGold += ExlField_ItemInstantCost.GetCostGold(costTypes, u);
		this.CostGoldLabel.text = GameCoinUtil.ToQianFenHaoString(this.CostGold);
		if (u > 0)
		{
			this.GetResItem[3].gameObject.SetActive(true);
			this.GetResItem[3].InitCommonGetResItem(costTypes, u);
		}
		else
		{
			this.GetResItem[3].gameObject.SetActive(false);
		}
		this.GetResItem[0].InitItem(item1, count1);
		this.GetResItem[1].InitItem(item2, count2);
		this.GetResItem[2].InitItem(item3, count3);
		this.grid.Reposition();
	}

	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	public void ClickBuyRes()
	{
		// When role value 209 is nonzero, the player first confirms the formatted total, with
		// ClickBuy as the OK handler. Otherwise the purchase runs at once.
		if (Singleton<Game>.Instance.RoleData[209] != 0L)
		{
			MessageCase messageCase = new MessageCase();
			messageCase.Show(string.Format(ExlDataMgr.GetText(222, null), GameCoinUtil.ToQianFenHaoString(this.CostGold)), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.ClickBuy), null, null, null, string.Empty, 0);
		}
		else
		{
			this.ClickBuy(null);
		}
	}

	private void ClickBuy(object obj)
	{
		// The callback runs before the window closes. A null callback just closes the window.
		if (this.GetBueResEve != null)
		{
			this.GetBueResEve();
		}
		this.ClickClose();
	}
}
