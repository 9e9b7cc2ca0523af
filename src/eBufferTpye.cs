/// <summary>
/// The RoleBoosts id that WorldArmSendFormationUI shows as the rally's command: an id of its own
/// (as BoostsBufferIndex).
/// </summary>
public enum eBufferTpye
{
    WORLD_TIME = 404,
}
