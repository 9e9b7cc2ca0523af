using UnityEngine;

/// <summary>
/// The cover shown from the city scene's start until the server's enter-game reply
/// (S2CAfterEnterGame) has been handled. It is built from Prefabs/TipBox/EnterGameLoading, or bare
/// when that prefab is missing.
/// </summary>
public class EnterGameLoading : MonoBehaviour
{
	private static EnterGameLoading _Instance;

	public static bool IsOpen
	{
		get { return _Instance != null && _Instance.gameObject.activeSelf; }
	}

	public static void Open()
	{
		if (_Instance == null)
		{
			GameObject original = GameAssetCache.LoadPrefab("Prefabs/TipBox/EnterGameLoading") as GameObject;
			GameObject go = original != null ? Instantiate(original) : new GameObject("EnterGameLoading");
			_Instance = go.GetComponent<EnterGameLoading>();
			if (_Instance == null)
			{
				_Instance = go.AddComponent<EnterGameLoading>();
			}
		}
		_Instance.gameObject.SetActive(true);
	}

	public static void Close()
	{
		if (_Instance != null)
		{
			_Instance.gameObject.SetActive(false);
		}
	}
}
