/// <summary>
/// GM command types: the GmType column of the GmCmd table.
/// </summary>
public enum GMCmdEnum
{
	Item = 1,
	Ship = 2,
	Building = 3,
	CV = 4,
	Plane = 5,
	Equip = 6,
	Genius = 7,
	Skill = 8,
}
