/// <summary>
/// Kinds of usable-item windows that the queue screens open through ItemCommon.InitItemCommon,
/// which takes an ItemBox id: the march speed-up is the ItemBox row of march speed-ups.
/// </summary>
public enum UseableItemType
{
	ITEM_MARCH_SPEED_UP = ItemBox.AddPlanetMarchFight,
}
