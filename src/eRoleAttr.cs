/// <summary>
/// The eRoleAttr values that WorldBattleTip, CVBaseAttributeUI use, numbered in the order the code first names them.
/// </summary>
public enum eRoleAttr
{
    LIFE,
    ERA_CV_MAXHP,
    ERA_CV_DEF,
    ERA_CV_SPEED,
    ERA_CommandValue,
    ERA_CV_LOADING,
    ERA_GatherValue,
}
