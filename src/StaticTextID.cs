/// <summary>
/// 聊天界面用到的 Text 表文字 id
/// </summary>
public static class StaticTextID
{
    /// <summary>
    /// Consecutive values 2200005 to 2200014; changing one makes the code that uses it read a
    /// different Text table entry.
    /// </summary>
    public const int STALLIANCE_ENTER_CHAT = 2200005;
    public const int ST_CHATMESSAGEDE_SCRIPTS_5 = 2200006;
    public const int ST_CHAT_DE_TIME = 2200007;
    public const int ST_CHAT_DE_ResetRoom = 2200008;
    public const int ST_CHAT_DE_Reset = 2200009;
    public const int ST_CHAT_DE_QuitRoom = 2200010;
    public const int ST_CHAT_DE_Quit = 2200011;
    public const int ST_CHATROOM_CHENGYUAN = 2200012;
    public const int ST_CHONGQI_CHATROOM = 2200013;
    public const int ST_YAOQING_ED = 2200014;
}
