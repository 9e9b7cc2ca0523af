/// <summary>
/// How a resource is shown (the show argument of ResourceMgr.SetRes): E_RES_BUILD loads the
/// "Show" variant of a building's prefab (ResourceItem, Show == 2).
/// </summary>
public enum EResType
{
	E_RES_BUILD = 2,
	ER_Tank,
}
