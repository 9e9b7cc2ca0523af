/// <summary>
/// Ids of the modules the server switches on and off (Game.FunctionMgr.IsOpenModule);
/// AllianceHall is the key of its RoleData entry, the arm tower's 124 (PirateUI.OnRally, as
/// PirateFirstVictoryUI checks it before a rally on pirates); ExchangeShop and GeniusClone are also
/// their FunctionSwitch table rows (23 and 28, as CityBuildingText and PowerAreaHeroDetailUI read them).
/// </summary>
public enum FunctionSwitchType
{
	QiJi = 1,
	AllianceHall = 124,
	AllianceBoss = 3,
	AllianceJoinNew,
	ActivityGift,
	ZeroGoldGift,
	ExchangeShop = 23,
	NewEgg = 8,
	ResourceSwitch,
	TransAccount,
	EvolutionFactory,
	DecomposeAir,
	CVAndAirShield,
	CVLossPoints,
	NumberOfFormation,
	SweepsThePirates,
	AppraiseHero,
	FuseGenius,
	GeniusClone = 28,
	AllServerBuff = 20,
	AllianceWeeklyCard,
	DecomposeAC,
	CVEquipment = 7,
	AirEvolutionGift = 24,
}
