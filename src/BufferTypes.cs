/// <summary>
/// 船坞的加成（RoleBoosts的id）: the dock's capacity, which DockUI sets against the wounded, is
/// BoostsEnum.OTHER_HOSPITAL_CAPACITY; the others have ids of their own (as BoostsBufferIndex).
/// </summary>
public enum BufferTypes
{
	BT_MAX_DEFENCE_NUM = BoostsEnum.OTHER_HOSPITAL_CAPACITY,
	BT_DORMATION_ATTACT = 402,
	BT_AUTO_REPAIR = 403,
}
