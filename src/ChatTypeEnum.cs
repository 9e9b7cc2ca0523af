/// <summary>
/// The ChatTypeEnum values that PirateUI uses, numbered in the order the code first names them.
/// </summary>
public enum ChatTypeEnum
{
    CHANNEL_WORLD,
}
