/// <summary>
/// What a league-war colour is for (DuelFieldBean keeps one colour per side and type).
/// </summary>
public enum LeagueColorType
{
    Common,
    CityDefend,
    BuildName,
    March,
    LittleDitu,
}
