/*
 * Fills the quality-up panel's material slots from a plane's AirPlane row, and separately decides
 * whether a plane can move to its next quality. Both methods read Need_Item and Item_Num as
 * parallel comma-separated lists and pair entries by position. InitAirQuality hands each valid
 * pair to a material slot. CanQualityUp compares each pair with owned item counts and needs no UI.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 飞机升品面板：升到下一品质（AirPlane表NextID）所需的道具（Need_Item/Item_Num），
/// 以及判断能否升品
/// </summary>
public class AirQuality : MonoBehaviour
{
	public CVSortSpColor QualityLevelBgColor;
	public UISprite QualityLevelBg;
	public AirUpgradeMaterItem[] Materials;
	public bool IsOnAC { get; private set; }

	public void InitAirQuality(PBItem airItem, ExlRow airRow, bool isOnAC)
	{
		IsOnAC = isOnAC;
		// ids and nums are matched by index. A slot with no pair, or with an id that does not
		// parse or is not positive, is hidden.
		string[] ids = airRow.GetRowField(ExlField_AirPlane.Need_Item).ToString().Split(',');
		string[] nums = airRow.GetRowField(ExlField_AirPlane.Item_Num).ToString().Split(',');
		for (int i = 0; Materials != null && i < Materials.Length; i++)
		{
			int id;
			if (i < ids.Length && i < nums.Length && int.TryParse(ids[i], out id) && id > 0)
			{
				// The count goes through int.Parse, so a non-numeric entry in Item_Num throws
				// here.
				Materials[i].InitAirUpgradeMaterItem(id, int.Parse(nums[i]));
			}
			else
			{
				Materials[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 有下一品质，且道具够：all为真时每种都要够数，否则有一种够数即可；
	/// containLv为真时还要求飞机已到等级上限
	/// </summary>
	public static bool CanQualityUp(PBItem airItem, bool all, bool containLv)
	{
		if (airItem == null || airItem.plane == null)
		{
			return false;
		}
		ExlRow row = ExlDataMgr.AirPlane.GetRowById(airItem.plane.plane_id);
		// The next quality must exist as its own AirPlane row. A NextID with no row means the
		// plane cannot go up in quality.
		if (row == null || ExlDataMgr.AirPlane.GetRowById((int)row.GetRowField(ExlField_AirPlane.NextID)) == null)
		{
			return false;
		}
		if (containLv && airItem.plane.level < (int)row.GetRowField(ExlField_AirPlane.Level_Max))
		{
			return false;
		}
		string[] ids = row.GetRowField(ExlField_AirPlane.Need_Item).ToString().Split(',');
		string[] nums = row.GetRowField(ExlField_AirPlane.Item_Num).ToString().Split(',');
		int enough = 0;
		int count = 0;
		for (int i = 0; i < ids.Length && i < nums.Length; i++)
		{
			int id;
			// Entries with an unparsable or non-positive id are skipped and not counted as
			// required materials.
			if (!int.TryParse(ids[i], out id) || id <= 0)
			{
				continue;
			}
			count++;
			if (Game.ItemsMgr.ItemOwnCount(id) >= int.Parse(nums[i]))
			{
				enough++;
			}
		}
		// Example: two valid materials with one of them sufficient gives false when all is true (1
		// != 2) and true otherwise. With no valid materials, both modes return true.
		return all ? enough == count : (count == 0 || enough > 0);
	}
}
