/// <summary>
/// 邮件表的行 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum SubBranchType
{
    ALIIANCE_OCCUPY_EMPTY_SUCC,
    ALIIANCE_OCCUPY_EMPTY_FAIL,
    ALIANCE_PRACTICE,
    ALIANCE_DEVELOP,
    ALIANCE_BUILD,
    MB_300,
    GENERRAL_GETEXP,
    FIRST_OCCUPY,
    ALIANCE_FIRST_OCCUPY,
    LORD_BIGSHOW,
    LORD_BIGSHOW1,
    ALIANCE_BOSSCOME,
}
