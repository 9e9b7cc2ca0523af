/// <summary>
/// What sets a tutorial guide off: the TouchType column of the Guide table
/// (FreshmanGuideMgr.judge). 0 means none, so the types count from 1 in the order judge tests them.
/// </summary>
public enum GuideTouchTypeEnum
{
	ENTER_HALL = 1,
	IS_BUILDING,
	IS_UPGRADING,
	REMOVE_BUILDING,
	AFTER_GRADE,
	ACCEPT_QUEST,
	FINISH_QUEST,
	FINISH_TRAIN,
	JOINED_ALLIANCE,
	VIP_Level,
	Special,
	Fix,
	BattleTip,
	GoToCVP,
	Get_Quest,
	Goto_QUEST,
	Over_QUEST,
	Section_Open,
	Section_Close,
	PVE_Message,
}
