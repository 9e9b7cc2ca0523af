/// <summary>
/// Resolves, once in the static constructor, the column indices of the Text table's Text, Priority
/// and Color fields; if the table is null they stay 0.
/// </summary>
public class ExlField_Text
{
    public static readonly int mText;
    public static readonly int mPriority;
    public static readonly int mColor;

    static ExlField_Text()
    {
        ExlData exlData = ExlDataMgr.Text;
        if (null != exlData)
        {
            exlData.GetFieldByName("Text", out mText);
            exlData.GetFieldByName("Priority", out mPriority);
            exlData.GetFieldByName("Color", out mColor);
        }
    }
}
