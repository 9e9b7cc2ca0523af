/*
 * Places a pair of wing meshes for a rank using the first MeleeRank row whose "min,max"
 * RankingRange contains that rank. The row supplies two textures, pivot offsets and rotations, and
 * each wing is sized and placed from its texture's pixel size. A left texture of "0" hides the
 * whole object instead.
 */
using UnityEngine;

public class CrossServerWing : MonoBehaviour
{
	public GameObject TurnLeftObj;

	public GameObject TrunRightObj;

	public GameObject LeftObj;

	public GameObject RightObj;

	/// <summary>
	/// Material instances taken in Awake; SetWing does nothing if these are null, so SetRank is
	/// meant to run after Awake.
	/// </summary>
	private Material LeftMat;

	private Material RightMat;

	private void Awake()
	{
		LeftMat = LeftObj.GetComponent<MeshRenderer>().material;
		RightMat = RightObj.GetComponent<MeshRenderer>().material;
	}

	public void SetRank(int rank, int height)
	{
		SetRankWing(rank, height);
	}

	private void SetRankWing(int rank, int height)
	{
		for (int i = 0; i <= ExlDataMgr.MeleeRank.GetRowCount(); i++)
		{
			ExlRow rankRow = ExlDataMgr.MeleeRank.GetRowByIndex(i);
			if (rankRow == null)
			{
				continue;
			}
			string rankingRange = rankRow.GetRowField(ExlField_MeleeRank.RankingRange).ToString();
			string[] rangeBounds = rankingRange.Split(',');
			// For example, range "4,10" matches ranks 4 through 10; malformed ranges are skipped,
			// and the loop ends at the first match.
			if (rangeBounds.Length != 2 || rank < int.Parse(rangeBounds[0]) || rank > int.Parse(rangeBounds[1]))
			{
				continue;
			}
			string leftWing = rankRow.GetRowField(ExlField_MeleeRank.Wing_01).ToString();
			string rightWing = rankRow.GetRowField(ExlField_MeleeRank.Wing_02).ToString();
			// Hiding on "0" skips the right wing too; the object stays hidden until something else
			// reactivates it.
			if (leftWing == "0")
			{
				base.gameObject.SetActive(value: false);
				break;
			}
			string leftOffset = rankRow.GetRowField(ExlField_MeleeRank.PosDeviation_01).ToString();
			string rightOffset = rankRow.GetRowField(ExlField_MeleeRank.PosDeviation_02).ToString();
			float leftRotation = (float)rankRow.GetRowField(ExlField_MeleeRank.LocalRotation_01);
			float rightRotation = (float)rankRow.GetRowField(ExlField_MeleeRank.LocalRotation_02);
			string[] leftOffsetParts = leftOffset.Split(',');
			string[] rightOffsetParts = rightOffset.Split(',');
			// Pivots move only when both offsets parse as "x,y"; otherwise they keep their old
			// placement, but the textures are still set.
			if (leftOffsetParts.Length == 2 && rightOffsetParts.Length == 2)
			{
				TurnLeftObj.transform.localPosition = new Vector3(float.Parse(leftOffsetParts[0]), float.Parse(leftOffsetParts[1]));
				TrunRightObj.transform.localPosition = new Vector3(float.Parse(rightOffsetParts[0]), float.Parse(rightOffsetParts[1]));
				TurnLeftObj.transform.localEulerAngles = new Vector3(0f, 0f, leftRotation);
				TrunRightObj.transform.localEulerAngles = new Vector3(0f, 0f, rightRotation);
			}
			SetWing(1, LeftObj, LeftMat, leftWing);
			SetWing(2, RightObj, RightMat, rightWing);
			break;
		}
	}

	private void SetWing(int objtype, GameObject obj, Material mat, string res)
	{
		if (mat != null)
		{
			// The texture is loaded here only for its size and loaded again below for the
			// material.
			Texture texture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, null);
			int height = texture.height;
			int width = texture.width;
			if (objtype == 1)
			{
				// Integer division: a 257-pixel width gives an x of -128 for the left wing and 128
				// for the right; both are raised by half the height.
				obj.transform.localPosition = new Vector3(-width / 2, height / 2, -1f);
			}
			else
			{
				obj.transform.localPosition = new Vector3(width / 2, height / 2, -1f);
			}
			// A 256x128 texture gives a scale of 25.6 on x and 12.8 on z, with y at 0.
			obj.transform.localScale = new Vector3(width / 10f, 0f, height / 10f);
			mat.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, null);
		}
	}
}
