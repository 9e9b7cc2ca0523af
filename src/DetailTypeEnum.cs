/// <summary>
/// How a tutorial step shows itself: the DetailType column of the GuideDetail table
/// (UIGuideMgr). Counted from 1 in the order the guide tests them.
/// </summary>
public enum DetailTypeEnum
{
	MM = 1,
	NORMAL,
	CLICK,
	MOVETOTARAGET,
	BACK,
	BACKF1,
	HighLight,
	SCALE,
	MOVE,
	AUTOMOVETOTARAGET,
	WANTEDPIRATE,
	SPECIALDEAL,
	GOTOPOSITION,
	GOTOMYCVPCITY,
	FINDRES,
	OCCUPYRES,
	OpenBuilding,
}
