/// <summary>
/// Tabs of the wonder league panel: target rewards, weekly ranking, overall ranking.
/// </summary>
public enum MLBtnType
{
    TargetReward,
    Week,
    All,
}
