/// <summary>
/// Game-wide constants.
/// </summary>
public class GameConst
{
    /// <summary>
    /// World land types that a cross-server map draws as plain sea (the same four that
    /// WorldLandObj.DetailLandForCrossServer checks: 2, 3, 4, 11).
    /// </summary>
    public enum WorldLandType : byte
    {
        WorldLandTypeHit = 2,
        WorldLandTypeDig = 3,
        WorldLandTypeSnow = 4,
        WorldLandTypeCherryBlossom = 11,
    }
}
