/// <summary>
/// The common text colours of tips (TipsMgr._commonColor): index of each colour.
/// </summary>
public enum ColorFuncType
{
	White,
	Orange,
	Red,
	Yellow,
	Blue,
}
