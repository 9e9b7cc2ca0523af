/// <summary>
/// Ids of Text table rows, as Game.ShowSystemText takes them.
/// </summary>
public enum ExlTextsEnum
{
}
