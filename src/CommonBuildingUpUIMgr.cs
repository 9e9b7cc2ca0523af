/// <summary>
/// The build/upgrade button panel of a building's upgrade screen (BuildingUpItemList): the
/// BuildingRequirementUpUI panel, plus the resources the player still lacks for the next level
/// (what the gold button buys; negative amounts mean enough is in stock).
/// </summary>
public class CommonBuildingUpUIMgr : BuildingRequirementUpUI
{
	public int NeedBuyWood;

	public int NeedBuyStone;

	public int NeedBuySilver;

	public void SetNeedBuyRes(int wood, int stone, int silver)
	{
		NeedBuyWood = wood > 0 ? wood : 0;
		NeedBuyStone = stone > 0 ? stone : 0;
		NeedBuySilver = silver > 0 ? silver : 0;
	}
}
