/// <summary>
/// 跑马灯消息: text, content type, handling and play count of each marquee message. Handle -1
/// (also for an unknown id) means the message is not shown.
/// </summary>
public class ExlField_TopMessage
{
    public static readonly int ID;
    public static readonly int Content;
    public static readonly int ContentType;
    public static readonly int Handle;
    public static readonly int PlayCount;

    /// <summary>
    /// Runs once, on the first use of any member; if the TopMessage table is not loaded, every
    /// index stays 0.
    /// </summary>
    static ExlField_TopMessage()
    {
        ExlData data = ExlDataMgr.TopMessage;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Content", out Content);
            data.GetFieldByName("ContentType", out ContentType);
            data.GetFieldByName("Handle", out Handle);
            data.GetFieldByName("PlayCount", out PlayCount);
        }
    }

    /// <summary>
    /// An unknown id gives -1, so callers treat a missing row the same as a message that is not
    /// shown.
    /// </summary>
    public static int GetHandleById(int id)
    {
        ExlRow row = ExlDataMgr.TopMessage.GetRowById(id);
        return row != null ? (int)row.GetRowField(Handle) : -1;
    }

    /// <summary>
    /// The text is looked up through GetTranslation. An unknown id gives an empty string without a
    /// translation lookup.
    /// </summary>
    public static string GetContent(int id)
    {
        ExlRow row = ExlDataMgr.TopMessage.GetRowById(id);
        return row != null ? ExlDataMgr.GetTranslation(row.GetRowField(Content).ToString()) : string.Empty;
    }

    /// <summary>
    /// An unknown id gives content type 0.
    /// </summary>
    public static int GetContentType(int id)
    {
        ExlRow row = ExlDataMgr.TopMessage.GetRowById(id);
        return row != null ? (int)row.GetRowField(ContentType) : 0;
    }

    /// <summary>
    /// An unknown id gives a play count of 0.
    /// </summary>
    public static int GetPlayCount(int id)
    {
        ExlRow row = ExlDataMgr.TopMessage.GetRowById(id);
        return row != null ? (int)row.GetRowField(PlayCount) : 0;
    }
}
