using UnityEngine;

/// <summary>
/// The small waiting cover shown while a request is out: Open shows it for at most maxTime
/// seconds, the reply handler's Close hides it, and it hides itself when the time runs out. One
/// cover serves the whole game and lives across scenes; it is built from
/// Prefabs/TipBox/LittleLoading, or bare when that prefab is missing.
/// </summary>
public class LittleLoading : MonoBehaviour
{
	private static LittleLoading _Instance;

	private float _LeftTime;

	public static void Open(float maxTime = 10f)
	{
		if (_Instance == null)
		{
			GameObject original = GameAssetCache.LoadPrefab("Prefabs/TipBox/LittleLoading") as GameObject;
			GameObject go = original != null ? Instantiate(original) : new GameObject("LittleLoading");
			DontDestroyOnLoad(go);
			_Instance = go.GetComponent<LittleLoading>();
			if (_Instance == null)
			{
				_Instance = go.AddComponent<LittleLoading>();
			}
		}
		_Instance._LeftTime = maxTime;
		_Instance.gameObject.SetActive(true);
	}

	public static void Close()
	{
		if (_Instance != null)
		{
			_Instance.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		_LeftTime -= Time.deltaTime;
		if (_LeftTime <= 0f)
		{
			gameObject.SetActive(false);
		}
	}
}
