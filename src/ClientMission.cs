/// <summary>
/// EmpireQuestType values that the client itself checks (AjustQuest).
/// </summary>
public enum ClientMission
{
	MISSION_GROUP_BUILD = 1,
	MISSION_GROUP_OPEN,
	MISSION_UPDATE_BUILDLEVEL,
	MISSION_GROUP_UPDATE,
	MISSION_GROUP_DETECT,
	MISSION_DETECT_PLAYER_OUT_LV,
	MISSION_DETECT_PLAYER_UP_LV,
	MISSION_GROUP_CHALLENGE,
}
