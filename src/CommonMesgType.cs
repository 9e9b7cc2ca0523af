/// <summary>
/// Kind of the value that follows a text id among a cue message's parameters.
/// </summary>
public enum CommonMesgType
{
	MT_String = 0,
	MT_Int,
}
