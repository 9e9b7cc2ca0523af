/// <summary>
/// Protocol enums that WorldBottomCity and WorldCenterCity name under NetMessage (role info keys of Game.RoleData,
/// mission states, account binding, alliance help time request kinds), numbered in the order the code names them;
/// a bound account is 1, as Game.BindType starts at 0.
/// </summary>
namespace NetMessage
{
    public enum RoleInfoType
    {
        ALLIANCE_NO,
        WISHLIST_SIGN_SHOW,
        WISHLIST_OPEN_CASTLE_NUM,
    }

    public enum RoleMissionStatus
    {
        MISSION_ACCEPTED,
        MISSION_FINISH,
    }

    public enum AccountBindType
    {
        BOUND = 1,
    }

    public enum PBGetAllianceHelpTimeType
    {
        NORMAL_TIME,
    }
}
