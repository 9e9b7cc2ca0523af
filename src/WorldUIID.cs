/// <summary>
/// The WorldUIID values that RallyDefendInfo use, numbered in the order the code first names them.
/// </summary>
public enum WorldUIID
{
    WorldInfoUI,
}
