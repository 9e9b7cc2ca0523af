/// <summary>
/// Protocol enums that WorldBottomCity and WorldCenterCity name under NetMessage. RoleInfoType: role info keys
/// of Game.RoleData; the code gives them no number, so they are fixed apart from the keys it names by number
/// (1, 2 the battle record RoleAttrbuteList reads) and the other keys fixed so far
/// (301 to 309, 401 to 403). RoleMissionStatus:
/// the daily mission states (S2CDailyMissionInfo.state) as DailyQuestState numbers them: accepted 1 (Doing),
/// finished 2 (QuestMainUIMgr's check). A bound account is 1 (Game.S2CAccountBindType: 1 bind, 2 unbind). The
/// normal alliance help time request is 0, GameSendMsg.AllianceHelpTime's default.
/// </summary>
namespace NetMessage
{
    public enum RoleInfoType
    {
        ALLIANCE_NO = 310,
        WISHLIST_SIGN_SHOW = 311,
        WISHLIST_OPEN_CASTLE_NUM = 312,
    }

    public enum RoleMissionStatus
    {
        MISSION_ACCEPTED = 1,
        MISSION_FINISH = 2,
    }

    public enum AccountBindType
    {
        BOUND = 1,
    }

    public enum PBGetAllianceHelpTimeType
    {
        NORMAL_TIME = 1,
    }
}
