/// <summary>
/// Ids of the modules the server switches on and off (Game.FunctionMgr.IsOpenModule);
/// AllianceHall is also the key of its RoleData entry.
/// </summary>
public enum FunctionSwitchType
{
	QiJi = 1,
	AllianceHall,
	AllianceBoss,
	AllianceJoinNew,
	ActivityGift,
	ZeroGoldGift,
	ExchangeShop,
	NewEgg,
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
	GeniusClone,
	AllServerBuff,
	AllianceWeeklyCard,
	DecomposeAC,
	CVEquipment,
	AirEvolutionGift,
}
