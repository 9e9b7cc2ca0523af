/*
 * Stores the plane item, its table row and the carrier flag for the remake window to read, and
 * shows the plane's name when the item carries plane data.
 */
using net_pb;

/// <summary>
/// 飞机改造窗口：改造的飞机、它的表行、是否在航母上
/// </summary>
public class AirRemakeUI : ComponentBase
{
	public UILabel NameLabel;
	public PBItem AirItem { get; private set; }
	public ExlRow AirRow { get; private set; }
	public bool IsOnAC { get; private set; }

	public void InitAirRemakeUI(PBItem airItem, ExlRow airRow, bool isOnAC)
	{
		AirItem = airItem;
		AirRow = airRow;
		IsOnAC = isOnAC;
		// The name is written only when the label and plane data exist; otherwise the label keeps
		// whatever text it had.
		if (NameLabel != null && airItem != null && airItem.plane != null)
		{
			NameLabel.text = ExlField_AirPlane.GetPlaneName(airItem.plane.plane_id);
		}
	}
}
