/// <summary>
/// Empty manager holding no state, with only a parameterless constructor.
/// </summary>
public class WallsMgr
{
    public WallsMgr()
    {

    }
}
