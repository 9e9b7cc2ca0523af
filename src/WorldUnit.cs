/// <summary>
/// A point of the world map in one of its coordinate systems (land, unit, pixel, view; see World). The eight-value
/// form also carries the same point in land, pixel and unit coordinates, cached by the march code; -1 or 0 = unknown.
/// </summary>
public class WorldUnit
{
    public int x;
    public int y;
    public int Landx;
    public int Landy;
    public int Pixelx;
    public int Pixely;
    public int Unitx;
    public int Unity;

    public WorldUnit()
    {
    }

    public WorldUnit(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public WorldUnit(int x, int y, int landx, int landy, int pixelx, int pixely, int unitx, int unity)
    {
        this.x = x;
        this.y = y;
        Landx = landx;
        Landy = landy;
        Pixelx = pixelx;
        Pixely = pixely;
        Unitx = unitx;
        Unity = unity;
    }

    /// <summary>The point as the player reads it; set by World's view transforms.</summary>
    public int ViewUnitx;
    public int ViewUnity;
}
