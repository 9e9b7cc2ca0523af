/// <summary>
/// Phase of the league match (LeagueMatchBean.GetState). LeagueMatchItem reads the raw values:
/// 0 no activity, 1 signing up, 2 sign-up closed, 3 waiting for the next cycle, 5 result show, 6 race.
/// </summary>
public enum LeagueMatchState
{
    None = -1,
    NoActivity = 0,
    SignUp = 1,
    SignUpOver = 2,
    WaiteNextState = 3,
    WaitForSighUp = 4,
    EndShow = 5,
    RaceCourse = 6,
    WaitForRaceCourse = 7,
}
