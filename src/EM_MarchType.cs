/// <summary>
/// March states that the march lookups filter by (PBMarchInfo.state); 5 is a fleet gathering on a resource.
/// </summary>
public static class EM_MarchType
{
    public const int Colection = 5;
}
