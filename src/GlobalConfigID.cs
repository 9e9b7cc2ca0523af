/// <summary>
/// Ids of GameConfig table rows that the code names.
/// </summary>
public enum GlobalConfigID
{
	RollTheSayID = 1648,
}
