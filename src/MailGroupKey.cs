/// <summary>
/// Holds an int group id and a long argument id, both starting at zero.
/// </summary>
public class MailGroupKey
{
    private int _groupId = 0;
    private long _argId = 0;

    public int GroupId
    {
        get { return _groupId; }
        set { _groupId = value; }
    }

    public long ArgId
    {
        get { return _argId; }
        set { _argId = value; }
    }
}
