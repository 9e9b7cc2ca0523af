/// <summary>
/// Rounds of a race course (league knockout), from the round of 64 to the final.
/// </summary>
public enum ERaceCourse
{
	ERACE_COURE_ID_64 = 1,
	ERACE_COURE_ID_32 = 2,
	ERACE_COURE_ID_16 = 3,
	ERACE_COURE_ID_8 = 4,
	ERACE_COURE_ID_4 = 5,
	ERACE_COURE_ID_2 = 6,
}
