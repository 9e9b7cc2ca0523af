/// <summary>
/// Plain record of a pirate's map tile, level, count, day time and stronghold level.
/// </summary>
public class PirateData
{
    public int PointX;
    public int PointY;

    public short Level;
    public short num;

    public int DayTime;
    public int StrongholdLevel;//堡垒等级
}
