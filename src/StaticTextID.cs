/// <summary>
/// 聊天界面用到的 Text 表文字 id
/// </summary>
public static class StaticTextID
{
    public const int STALLIANCE_ENTER_CHAT = 1;
    public const int ST_CHATMESSAGEDE_SCRIPTS_5 = 2;
    public const int ST_CHAT_DE_TIME = 3;
    public const int ST_CHAT_DE_ResetRoom = 4;
    public const int ST_CHAT_DE_Reset = 5;
    public const int ST_CHAT_DE_QuitRoom = 6;
    public const int ST_CHAT_DE_Quit = 7;
    public const int ST_CHATROOM_CHENGYUAN = 8;
    public const int ST_CHONGQI_CHATROOM = 9;
    public const int ST_YAOQING_ED = 10;
}
