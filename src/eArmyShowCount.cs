/// <summary>
/// 船坞显示的编队数
/// </summary>
public enum eArmyShowCount
{
	ArmySingleShow = 1,
	ArmyDoubleShow,
}
