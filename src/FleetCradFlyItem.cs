/*
 * Stores the row number it is given and shows it on RowLabel when one is assigned.
 */
using UnityEngine;

/// <summary>
/// 舰队卡片里的一行飞机（FleetCardMain按行号复用）
/// </summary>
public class FleetCradFlyItem : MonoBehaviour
{
	public UILabel RowLabel;
	public int Row { get; private set; }

	public void FlyInit(int row)
	{
		Row = row;
		if (RowLabel != null)
		{
			RowLabel.text = row.ToString();
		}
	}
}
