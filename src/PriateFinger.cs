using UnityEngine;

/// <summary>
/// The pointing finger the guide shows over the world (a pirate or a resource to attack), with
/// its frame object (GetFigerObj). One finger serves the whole game; it is built from
/// Prefabs/FreshmanGuide/PriateFinger, or bare when that prefab is missing.
/// </summary>
public class PriateFinger : MonoBehaviour
{
	private static PriateFinger _Instance;

	public GameObject FingerObj;

	public bool IsClick;

	public static void OpenPirateFinger(bool isClick)
	{
		if (_Instance == null)
		{
			GameObject original = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/PriateFinger") as GameObject;
			GameObject go = original != null ? Instantiate(original) : new GameObject("PriateFinger");
			_Instance = go.GetComponent<PriateFinger>();
			if (_Instance == null)
			{
				_Instance = go.AddComponent<PriateFinger>();
			}
		}
		_Instance.IsClick = isClick;
		_Instance.gameObject.SetActive(true);
	}

	public static void ClosePirateFinger()
	{
		if (_Instance != null)
		{
			_Instance.gameObject.SetActive(false);
		}
	}

	public static void SetPosition(Vector3 localPosition)
	{
		if (_Instance != null)
		{
			_Instance.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// The finger's frame while the finger shows, else null.
	/// </summary>
	public static GameObject GetFigerObj()
	{
		if (_Instance == null || !_Instance.gameObject.activeSelf)
		{
			return null;
		}
		return _Instance.FingerObj != null ? _Instance.FingerObj : _Instance.gameObject;
	}
}
