/// <summary>
/// Sorting layer names that ResourceSortLayer.InitLayer puts effects on.
/// </summary>
public static class LayerTarget
{
    public const string ScreenEffect = "ScreenEffect";
}
