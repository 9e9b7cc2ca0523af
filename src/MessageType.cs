/// <summary>
/// The MessageType values that WorldCollectEditUI use, numbered in the order the code first names them.
/// </summary>
public static class MessageType
{
    public const int MT_PullUserName_NameLoss = 0;
}
