/*
 * Holds the header labels of the small-wonder reward panel. InitHerd fills the icon and translated
 * name from the world-building row and the coordinates from the small-wonder row, while the reward
 * panel sets the state, time and owner labels.
 */
using UnityEngine;

public class MinMiracleRewardHeard : MonoBehaviour
{
	public UITexture minMiracleIcon;

	public UILabel minMiracleName;

	public UILabel minMiracleStract;

	public UILabel minMiracleTime;

	public UILabel minMiraclePlayer;

	public UILabel minMirackePiont;

	public void InitHerd(ExlRow miracleRow, ExlRow miracleWorld)
	{
		minMiracleIcon.mainTexture = GameAssetCache.LoadTexture(miracleWorld.GetRowField(ExlField_WorldBuilding.ResIcon).ToString(), true, true, true, true, true, null, null);
		minMiracleName.text = ExlDataMgr.GetTranslation(miracleWorld.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString());
		minMirackePiont.text = "X:" + miracleRow.GetRowField(ExlField_MinWonder.Coordinate_X).ToString() + "     Y:" + miracleRow.GetRowField(ExlField_MinWonder.Coordinate_Y).ToString();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
