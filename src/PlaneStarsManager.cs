/*
 * Places a row of star sprites under a parent, one star row per parent. A later call finds the
 * existing row and changes its star count instead of adding another. The id-based entry points
 * look up the star count from the plane or chip tables and then go through AddPlanStars.
 */
using UnityEngine;

/// <summary>
/// 飞机星级：在父物体下放一排星星（每个父物体一个，再次调用时重用并改星数）
/// </summary>
public class PlaneStarsManager : MonoBehaviour
{
	public enum AlignType
	{
		Left,
		Center,
		Right,
	}

	const string STAR_SPRITE = "TY_xingxing";
	const float STAR_SPACE = 30f;

	public int StarNum { get; private set; }

	public static PlaneStarsManager AddPlanStars(int num, int depth, GameObject parent, Vector2 pos, float scale, AlignType align = AlignType.Center)
	{
		if (parent == null)
		{
			return null;
		}
		PlaneStarsManager stars = null;
		// Uses the first child that has this component, or creates a new row when no child has
		// one.
		for (int i = 0; i < parent.transform.childCount && stars == null; i++)
		{
			stars = parent.transform.GetChild(i).GetComponent<PlaneStarsManager>();
		}
		if (stars == null)
		{
			stars = NGUITools.AddChild<PlaneStarsManager>(parent);
		}
		stars.transform.localPosition = new Vector3(pos.x, pos.y, 0f);
		stars.transform.localScale = new Vector3(scale, scale, 1f);
		stars.SetStars(num, depth, align);
		return stars;
	}

	public static PlaneStarsManager AddPlanStarsByPlaneId(int planeId, int depth, GameObject parent, Vector2 pos, float scale, AlignType align = AlignType.Center)
	{
		return AddPlanStars(ExlField_AirPlane.GetPlaneStartCount(planeId), depth, parent, pos, scale, align);
	}

	/// <summary>碎片的星数是它能造出的飞机的星数</summary>
	public static PlaneStarsManager AddPlanStarsByChipId(int chipId, int depth, GameObject parent, Vector2 pos, float scale, AlignType align = AlignType.Center)
	{
		ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(chipId);
		// A chip id missing from the table is looked up as plane id 0.
		int planeId = row == null ? 0 : (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
		return AddPlanStarsByPlaneId(planeId, depth, parent, pos, scale, align);
	}

	void SetStars(int num, int depth, AlignType align)
	{
		StarNum = num;
		// Sprites are only ever added. Surplus ones from a larger earlier count are hidden below
		// rather than destroyed.
		while (transform.childCount < num)
		{
			UISprite star = NGUITools.AddChild<UISprite>(gameObject);
			star.spriteName = STAR_SPRITE;
		}
		// Offset of the first star. For 3 stars 30 apart: Left gives 0, 30, 60; Center gives -30,
		// 0, 30; Right gives -60, -30, 0.
		float start = align == AlignType.Left ? 0f : (align == AlignType.Center ? -(num - 1) * STAR_SPACE / 2f : -(num - 1) * STAR_SPACE);
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform star = transform.GetChild(i);
			// Every child is repositioned and given the same depth, but only the first num
			// children are shown.
			star.gameObject.SetActive(i < num);
			star.localPosition = new Vector3(start + i * STAR_SPACE, 0f, 0f);
			star.GetComponent<UISprite>().depth = depth;
		}
	}
}
