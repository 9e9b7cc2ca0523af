/// <summary>
/// Pages of the carrier attribute view that the centre-on child picks.
/// </summary>
public enum CenterOnParam
{
	AttrDiagramMgrObj = 0,
	AttrSliderMgrObj,
}
