/*
 * Holds two plain data records: an item id paired with a count, set together through Init, and a
 * carrier's current info, level, quality and maximum experience.
 */
using net_pb;

public class ResouseNote
{
    public int ResouseItemID;
    public int ResouseCount;

    public ResouseNote()
    {

    }


    public void Init(int rItemID, int rCount)
    {
        ResouseItemID = rItemID;
        ResouseCount = rCount;
    }
}

public class CVBaseItem
{
    public S2CAirCraftCarrier CurrCvInfo;
    public int CurLevel;
    public int CurCVQuality = 2;
    public long CurrMaxExp;
    public string SCVBaseLevel = string.Empty;
    public string SCVExpLevel = string.Empty;
}
