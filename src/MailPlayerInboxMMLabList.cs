/*
 * Shows one clickable coordinate row: InitLabel reads a PBArg3 whose arg1 is a building id and
 * whose arg2 and arg3 are X and Y, keeps the coordinates and prints the building name before them
 * with NGUI underline markup. A click closes all panels, changes scene with the list {1, 0},
 * converts the stored coordinates with TransformViewUnitToUnit and moves the world view to the
 * result.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailPlayerInboxMMLabList : ComponentBase
{
	public UILabel MinMiracleDecLab;

	private int MinMiracleUnitX;

	private int MinMiracleUnitY;

	public MailPlayerInboxMMLabList()
	{
	}

	private void Start()
	{
	}

	public void InitLabel(PBArg3 minMiracleInfo)
	{
		string buildingNameById = ExlField_WorldBuilding.GetBuildingNameById(minMiracleInfo.arg1);
		this.MinMiracleUnitX = minMiracleInfo.arg2;
		this.MinMiracleUnitY = minMiracleInfo.arg3;
		this.MinMiracleDecLab.text = string.Concat(new object[]
		{
			buildingNameById,
			" [u] X:",
			this.MinMiracleUnitX,
			" Y:",
			this.MinMiracleUnitY,
			" [/u] "
		});
	}

	private void OnClick()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		List<int> list = new List<int>();
		list.Add(1);
		list.Add(0);
		WorldUIMain.Instance.OnSceneChange(list, true);
		WorldUnit worldUnit = World.TransformViewUnitToUnit(this.MinMiracleUnitX, this.MinMiracleUnitY);
		WorldUIMain.Instance.GotoPositionByUnit(worldUnit.x, worldUnit.y);
	}
}
