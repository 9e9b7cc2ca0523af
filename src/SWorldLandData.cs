/// <summary>
/// Data holder for two type bytes and x/y indices that start at -1.
/// </summary>
public class SWorldLandData
{
    public byte landType;
    public byte waterType;
    public short xIndex = -1;
    public short yIndex = -1;
}
