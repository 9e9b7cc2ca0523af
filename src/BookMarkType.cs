/// <summary>
/// The BookMarkType values that WorldCollectEditUI, WorldCollectItemUI use: a bookmark's type as the
/// world map's little map reads it (WorldLittleDiTuUI: 1 Favorite, 2 Friend, 3 Enemy); the list's
/// filter tab index is the type (WorldCollectUI.SetRadioBtn), and tab 0, the one it opens on, shows all.
/// </summary>
public enum BookMarkType
{
    FavancireTyep = 1,
    FriendlyType = 2,
    HostileType = 3,
    AllType = 0,
}
