/// <summary>
/// The BookMarkType values that WorldCollectEditUI, WorldCollectItemUI use, numbered in the order the code first names them.
/// </summary>
public enum BookMarkType
{
    FavancireTyep,
    FriendlyType,
    HostileType,
    AllType,
}
