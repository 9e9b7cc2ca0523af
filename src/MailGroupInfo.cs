//此类为保存分组邮件群发的类，保存了分组邮件的群发的信息以及该组邮件个数，以及未读信息。

public class MailGroupInfo
{
    /// <summary>
    /// Starts as an empty message, so GroupMail is not null unless null is assigned.
    /// </summary>
    private net_pb.S2CGroupMail _groupMail = new net_pb.S2CGroupMail();
    private int _inGroupCount;
    private int _inGroupNoReadCount;
    /// <summary>
    /// Stays null until a mail is assigned, so readers must check for null.
    /// </summary>
    private net_pb.S2CMaillInfo _curShowInfo = null;

    /// <summary>
    /// An int that starts at 0; only the setter changes it.
    /// </summary>
    private int _isOpened = 0;
    
    public net_pb.S2CGroupMail GroupMail
    {
        get { return _groupMail; }
        set { _groupMail = value; }
    }

    public int InGroupCount
    {
        get { return _inGroupCount; }
        set { _inGroupCount = value; }
    }

    public int InGrouNoReadCount
    {
        get { return _inGroupNoReadCount; }
        set { _inGroupNoReadCount = value; }
    }

    public net_pb.S2CMaillInfo CurShowInfo
    {
        get { return _curShowInfo; }
        set { _curShowInfo = value; }
    }

    public int IsOpened
    {
        get { return _isOpened; }
        set { _isOpened = value; }
    }
}
