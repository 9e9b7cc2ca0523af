/// <summary>
/// World land types (SWorldLandData.landType) that the code names: 11 is a pirate's land.
/// </summary>
public enum ENUM_LandType
{
    Pirate = 11,
}
