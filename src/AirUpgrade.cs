/*
 * Finds the PlaneLevel row that matches the plane's type and current level. InitAirUpgrade uses it
 * to fill the material slots, GetNeedItemIndex to find the first material that is short, and
 * CanUpgraade to decide whether the plane can level up. Need_Material and Material_Num are
 * parallel comma-separated lists paired by index. Owned amounts come from the plane manager's
 * air-material list, not from the general item store.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 飞机升级面板：当前等级所需的材料（PlaneLevel表，按飞机类型和等级），
/// 以及判断能否升级
/// </summary>
public class AirUpgrade : MonoBehaviour
{
	public GameObject Effect;
	public GameObject UpLevelEffect;
	public CVSortSpColor UpLevelBgColor;
	public UISprite UpLevelBg;
	public AirUpgradeMaterItem[] Materials;

	public void InitAirUpgrade(PBItem airItem, ExlRow airRow)
	{
		ExlRow row = GetLevelRow(airItem);
		// When no row matches the type and level, both arrays are empty and every slot is hidden.
		string[] ids = row == null ? new string[0] : row.GetRowField(ExlField_PlaneLevel.Need_Material).ToString().Split(',');
		string[] nums = row == null ? new string[0] : row.GetRowField(ExlField_PlaneLevel.Material_Num).ToString().Split(',');
		for (int i = 0; Materials != null && i < Materials.Length; i++)
		{
			if (i < ids.Length && i < nums.Length)
			{
				// Every id and count is parsed with int.Parse and nothing is filtered out. A slot
				// whose id has no Item row hides itself in InitAirUpgradeMaterItem.
				Materials[i].InitAirUpgradeMaterItem(int.Parse(ids[i]), int.Parse(nums[i]));
			}
			else
			{
				Materials[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>飞机当前等级在PlaneLevel表里的行</summary>
	static ExlRow GetLevelRow(PBItem airItem)
	{
		// airItem and its plane are dereferenced without checks, so callers must pass non-null
		// values. The scan is linear and returns the first matching row.
		int airType = ExlField_AirPlane.GetAirPlaneType(airItem.plane.plane_id);
		for (int i = 0; i < ExlDataMgr.PlaneLevel.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.PlaneLevel.GetRowByIndex(i);
			if (row != null && (int)row.GetRowField(ExlField_PlaneLevel.PlaneType) == airType
				&& (int)row.GetRowField(ExlField_PlaneLevel.PlaneLevel) == airItem.plane.level)
			{
				return row;
			}
		}
		return null;
	}

	static int MaterialCount(int itemId)
	{
		// Returns the num of the first entry with this item id, or 0 when the material is not in
		// the list.
		foreach (PBItem item in Game.AirPlaneMgr.AirMaterialList)
		{
			if (item.item_id == itemId)
			{
				return item.num;
			}
		}
		return 0;
	}

	/// <summary>
	/// 第一个数量不足的材料的序号（从1开始），都足够时为0
	/// </summary>
	public static int GetNeedItemIndex(PBItem airItem)
	{
		ExlRow row = GetLevelRow(airItem);
		if (row == null)
		{
			// "No row" also returns 0, the same value as "all materials sufficient".
			return 0;
		}
		string[] ids = row.GetRowField(ExlField_PlaneLevel.Need_Material).ToString().Split(',');
		string[] nums = row.GetRowField(ExlField_PlaneLevel.Material_Num).ToString().Split(',');
		// Example: materials "101,102" with counts "5,3", owning 5 and 2: the first passes, the
		// second is short, so the result is 2.
		for (int i = 0; i < ids.Length && i < nums.Length; i++)
		{
			if (MaterialCount(int.Parse(ids[i])) < int.Parse(nums[i]))
			{
				return i + 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// 未到等级上限，且拥有当前等级所需的材料：all为真时每种都要够数，否则有一种够数即可；
	/// ignoreLevelMax为真时不看等级上限
	/// </summary>
	public static bool CanUpgraade(PBItem airItem, bool all, bool ignoreLevelMax = false)
	{
		if (airItem == null || airItem.plane == null)
		{
			return false;
		}
		// A plane at or above its level cap cannot upgrade unless ignoreLevelMax is set.
		if (!ignoreLevelMax && airItem.plane.level >= ExlField_AirPlane.GetLevelMax(airItem.plane.plane_id))
		{
			return false;
		}
		ExlRow row = GetLevelRow(airItem);
		if (row == null)
		{
			return false;
		}
		string[] ids = row.GetRowField(ExlField_PlaneLevel.Need_Material).ToString().Split(',');
		string[] nums = row.GetRowField(ExlField_PlaneLevel.Material_Num).ToString().Split(',');
		int enough = 0;
		int count = 0;
		for (int i = 0; i < ids.Length && i < nums.Length; i++)
		{
			count++;
			if (MaterialCount(int.Parse(ids[i])) >= int.Parse(nums[i]))
			{
				enough++;
			}
		}
		// all needs at least one counted material and every one sufficient. Example: three
		// materials with two sufficient gives false for all and true otherwise.
		return all ? (count > 0 && enough == count) : enough > 0;
	}
}
