/// <summary>
/// What a C2SDestroy request does (opt_type): 0 takes the building down over time
/// (BuildingDeconstructUI), 1 removes it at once, as the remove buttons send.
/// </summary>
public enum E_DestroyOptType
{
	E_DestroyOpt_Remove = 1,
}
