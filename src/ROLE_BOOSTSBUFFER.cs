/// <summary>
/// RoleBoosts ids of the cargo capacity boosts of each ship colour: a flat value and a ratio in
/// basis points.
/// </summary>
public enum ROLE_BOOSTSBUFFER
{
	YELLOW_SHIP_CARGOCAPACITY = 301,
	YELLOW_SHIP_CARGOCAPACITY_RATE = 302,
	RED_SHIP_CARGOCAPACITY = 303,
	RED_SHIP_CARGOCAPACITY_RATE = 304,
	GREEN_SHIP_CARGOCAPACITY = 305,
	GREEN_SHIP_CARGOCAPACITY_RATE = 306,
}
