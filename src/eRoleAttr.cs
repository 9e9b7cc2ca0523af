/// <summary>
/// The eRoleAttr values that WorldBattleTip, CVBaseAttributeUI use. LIFE is a role-data type (Game.RoleData): the
/// carrier's life that a lost fight's tip compares with GameConfig 148, a type of its own. The ERA_ values are
/// attribute ids (AttributeID of the RoleBoosts table), as CVDesPanel and CvGoldBuyItem write them: 2 defence,
/// 3 durability, 4 speed, 5 plane load, 11 command, 12 scouting.
/// </summary>
public enum eRoleAttr
{
    LIFE = 309,
    ERA_CV_MAXHP = 3,
    ERA_CV_DEF = 2,
    ERA_CV_SPEED = 4,
    ERA_CommandValue = 11,
    ERA_CV_LOADING = 5,
    ERA_GatherValue = 12,
}
