/// <summary>
/// Resource ids of the store's resource costs (StoreMgr.GetResSprName), the server's numbers (ResourceS2CType).
/// </summary>
public enum Game_Resource_Type_Enum
{
	Silver = 2,
	Wood = 3,
	Stone = 4,
	Electric = 5,
}
