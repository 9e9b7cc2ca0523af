/// <summary>
/// S2CBuildingInfo.unlock of a building: 0 while it is still locked.
/// </summary>
public enum EBuildingUnLockType
{
    NotUnLock
}
