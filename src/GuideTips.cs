using UnityEngine;

/// <summary>
/// The speech box of a tutorial step: who speaks (BodyRes), the title and the text, placed at a
/// point and raised by the step's TextPositionY. One box serves all steps; it is built from
/// Prefabs/FreshmanGuide/GuideTips, or bare when that prefab is missing.
/// </summary>
public class GuideTips : MonoBehaviour
{
	public static GuideTips Instance;

	public UITexture BodyTex;

	public UILabel TitleLab;

	public UILabel TextLab;

	public string BodyRes;

	public string Title;

	public string Text;

	public bool IsBodyRight;

	public static void OpenGuideTips(Vector3 position, float y)
	{
		if (Instance == null)
		{
			GameObject original = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideTips") as GameObject;
			GameObject go = original != null ? Instantiate(original) : new GameObject("GuideTips");
			Instance = go.GetComponent<GuideTips>();
			if (Instance == null)
			{
				Instance = go.AddComponent<GuideTips>();
			}
		}
		Instance.transform.position = position;
		Vector3 local = Instance.transform.localPosition;
		local.y += y;
		Instance.transform.localPosition = local;
		Instance.gameObject.SetActive(true);
	}

	public static void CloseGuideTips()
	{
		if (Instance != null)
		{
			Instance.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// title is a translation key; text comes translated.
	/// </summary>
	public void InitGuideTips(string bodyRes, string title, string text, bool isBodyRight)
	{
		BodyRes = bodyRes;
		Title = ExlDataMgr.GetTranslation(title);
		Text = text;
		IsBodyRight = isBodyRight;
		if (BodyTex != null && !string.IsNullOrEmpty(bodyRes) && bodyRes != "0")
		{
			BodyTex.mainTexture = GameAssetCache.LoadTexture(bodyRes);
		}
		if (TitleLab != null)
		{
			TitleLab.text = Title;
		}
		if (TextLab != null)
		{
			TextLab.text = Text;
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
