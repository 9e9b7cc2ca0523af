/// <summary>
/// What a ship-yard queue unlocks (args.values[0] of its PBQueueTimeInfo): 1 a building grid found
/// in the Unlock table, 2 a ship grid found in the Ship table, 3 a tank grid.
/// </summary>
public enum UnlockType
{
	UNLOCK_BUILDINGGRID = 1,
	UNLOCK_SHIPGRID = 2,
	UNLOCK_TANKGRID = 3,
}
