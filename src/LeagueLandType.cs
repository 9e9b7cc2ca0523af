/// <summary>
/// League-war building types: the land type ids of the BattleBuilding table (200, 202-206).
/// </summary>
public enum LeagueLandType
{
    LeagueBermuda = 200,
    LeagueSmallMiracle = 202,
    LeagueFortress = 203,
    LeagueAttDefTower = 204,
    LeagueServingStation = 205,
    LeagueTransferPoint = 206,
}
