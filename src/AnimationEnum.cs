/// <summary>
/// Boss animation states, in the order of the BossAction_1..5 columns of the boss action tables.
/// </summary>
public enum AnimationEnum
{
	Idle = 0,
	Crit = 1,
	BeFall = 2,
	Dead = 3,
	Escape = 4,
}
