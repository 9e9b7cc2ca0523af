using UnityEngine;

/// <summary>
/// The small effect played where the player taps, on the UI of the given camera: a copy of
/// Prefabs/CommonPrefab/CommonClickEffect moved to the tap, when that prefab exists.
/// </summary>
public class CommonClickEffect : MonoBehaviour
{
	public static CommonClickEffect Instance;

	public Camera UICamera;

	private GameObject _Effect;

	public static void InitCommonClickEffect(GameObject parent, Camera uiCamera)
	{
		if (Instance == null)
		{
			Instance = parent.AddComponent<CommonClickEffect>();
		}
		Instance.UICamera = uiCamera;
		GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonClickEffect") as GameObject;
		if (prefab != null && Instance._Effect == null)
		{
			Instance._Effect = NGUITools.AddChild(parent, prefab);
			Instance._Effect.SetActive(false);
		}
	}

	void Update()
	{
		if (_Effect == null || UICamera == null || Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began)
		{
			return;
		}
		Vector2 tap = Input.GetTouch(0).position;
		_Effect.SetActive(false);
		_Effect.transform.position = UICamera.ScreenToWorldPoint(new Vector3(tap.x, tap.y, 0f));
		_Effect.SetActive(true);
	}
}
