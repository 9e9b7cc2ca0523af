/// <summary>
/// 战舰id（Ship表）：每一级依次为战列、巡洋、驱逐舰
/// </summary>
public enum ShipType
{
	/// <summary>
	/// Later members take consecutive ids, so Battleship is 7 and SuperAirCraftCarrier is 16.
	/// Inserting a member shifts every id after it.
	/// </summary>
	DreadnoughtWarrior = 1,
	Lightcruiser,
	Lightwarrior,
	Battlecruiser,
	HeavyCruiser,
	Destroyer,
	Battleship,
	UrbanCruiser,
	MissileDestroyer,
	Flagship,
	MarshalCruiser,
	AssaultDestroyer,
	SuperBattleship,
	SuperCruiser,
	SuperDestroyer,
	SuperAirCraftCarrier,
	UpSuperCruiser,
	UpSuperDestroyer,
}
