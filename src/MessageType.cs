/// <summary>
/// Cue table rows that WorldCollectEditUI pushes: the forbidden-name refusal is the -127105 that the other name screens push.
/// </summary>
public static class MessageType
{
    public const int MT_PullUserName_NameLoss = -127105;
}
