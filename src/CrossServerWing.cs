using UnityEngine;

/// <summary>
/// Shows the left and right wing images set for a rank in the MeleeRank table.
/// </summary>
public class CrossServerWing : MonoBehaviour
{
	public GameObject TurnLeftObj;

	public GameObject TrunRightObj;

	public GameObject LeftObj;

	public GameObject RightObj;

	private Material LeftMat;

	private Material RightMat;

	private void Awake()
	{
		// Renderer.material gives per-object material instances, so changing textures here does
		// not touch the shared asset.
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
			ExlRow rowByIndex = ExlDataMgr.MeleeRank.GetRowByIndex(i);
			if (rowByIndex == null)
			{
				continue;
			}
			string text = rowByIndex.GetRowField(ExlField_MeleeRank.RankingRange).ToString();
			string[] array = text.Split(',');
			// The first row whose "min,max" range contains the rank wins, and the loop stops after
			// it.
			if (array.Length != 2 || rank < int.Parse(array[0]) || rank > int.Parse(array[1]))
			{
				continue;
			}
			string text2 = rowByIndex.GetRowField(ExlField_MeleeRank.Wing_01).ToString();
			string text3 = rowByIndex.GetRowField(ExlField_MeleeRank.Wing_02).ToString();
			// A left wing of "0" means this rank has no wings, so the whole object is hidden.
			if (text2 == "0")
			{
				base.gameObject.SetActive(value: false);
				break;
			}
			string text4 = rowByIndex.GetRowField(ExlField_MeleeRank.PosDeviation_01).ToString();
			string text5 = rowByIndex.GetRowField(ExlField_MeleeRank.PosDeviation_02).ToString();
			float num = (float)rowByIndex.GetRowField(ExlField_MeleeRank.LocalRotation_01);
			float num2 = (float)rowByIndex.GetRowField(ExlField_MeleeRank.LocalRotation_02);
			string[] array2 = text4.Split(',');
			string[] array3 = text5.Split(',');
			// Offsets and rotations are applied only when both offsets parse as two values; the
			// textures are applied either way.
			if (array2.Length == 2 && array3.Length == 2)
			{
				TurnLeftObj.transform.localPosition = new Vector3(float.Parse(array2[0]), float.Parse(array2[1]));
				TrunRightObj.transform.localPosition = new Vector3(float.Parse(array3[0]), float.Parse(array3[1]));
				TurnLeftObj.transform.localEulerAngles = new Vector3(0f, 0f, num);
				TrunRightObj.transform.localEulerAngles = new Vector3(0f, 0f, num2);
			}
			SetWing(1, LeftObj, LeftMat, text2);
			SetWing(2, RightObj, RightMat, text3);
			break;
		}
	}

	private void SetWing(int objtype, GameObject obj, Material mat, string res)
	{
		if (mat != null)
		{
			Texture texture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, null);
			int height = texture.height;
			int width = texture.width;
			if (objtype == 1)
			{
				// Integer halves place the wing corner at the pivot; a 256x128 texture sits at
				// (-128, 64) on the left and (128, 64) on the right.
				obj.transform.localPosition = new Vector3(-width / 2, height / 2, -1f);
			}
			else
			{
				obj.transform.localPosition = new Vector3(width / 2, height / 2, -1f);
			}
			// A 256x128 texture gives scale (25.6, 0, 12.8); x and z carry the size and y is 0.
			obj.transform.localScale = new Vector3(width / 10f, 0f, height / 10f);
			mat.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, null);
		}
	}
}
