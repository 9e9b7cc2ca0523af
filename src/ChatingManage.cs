using UnityEngine;

/// <summary>
/// 聊天里复制的文字
/// </summary>
public static class ChatingManage
{
    /// <summary>最后复制的文字</summary>
    public static string CopyText = string.Empty;

    /// <summary>复制邮件的内容</summary>
    public static void InitMail(string text, GameObject source, int type)
    {
        CopyText = text;
    }
}
