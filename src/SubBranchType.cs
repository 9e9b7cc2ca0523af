/// <summary>
/// 邮件表的行 id（邮件的 branch_type）：MailInfoOccupyEmpty 写的 6、7，MB_300 是 300，其余各占一行
/// </summary>
public enum SubBranchType
{
    ALIIANCE_OCCUPY_EMPTY_SUCC = 6,
    ALIIANCE_OCCUPY_EMPTY_FAIL = 7,
    ALIANCE_PRACTICE = 701,
    ALIANCE_DEVELOP = 702,
    ALIANCE_BUILD = 703,
    MB_300 = 300,
    GENERRAL_GETEXP = 704,
    FIRST_OCCUPY = 705,
    ALIANCE_FIRST_OCCUPY = 706,
    LORD_BIGSHOW = 707,
    LORD_BIGSHOW1 = 708,
    ALIANCE_BOSSCOME = 709,
}
