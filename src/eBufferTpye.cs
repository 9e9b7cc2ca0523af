/// <summary>
/// The eBufferTpye values that WorldArmSendFormationUI use, numbered in the order the code first names them.
/// </summary>
public enum eBufferTpye
{
    WORLD_TIME,
}
