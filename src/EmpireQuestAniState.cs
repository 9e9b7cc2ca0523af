/// <summary>
/// State of an empire quest that the list animates: accepted or finished.
/// </summary>
public enum EmpireQuestAniState
{
	Accept = 1,
	Finish,
}
