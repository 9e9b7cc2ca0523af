/// <summary>
/// A raw image whose texture repeats along its rect instead of stretching (the march line, sized to the march's
/// length).
/// </summary>
public class UITiledRawImage : UnityEngine.UI.RawImage
{
}
