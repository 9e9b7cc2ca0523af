using UnityEngine;

/// <summary>
/// Turns the city and the UI grey or back to colour (the guide's intro greys the city, then the
/// UI). The flags hold what is shown; the post effect itself is drawn by the engine.
/// </summary>
public class ScreenEffectCtrl : MonoBehaviour
{
	private static ScreenEffectCtrl _Instance;

	public static ScreenEffectCtrl Instance
	{
		get
		{
			if (_Instance == null)
			{
				GameObject go = new GameObject("ScreenEffectCtrl");
				_Instance = go.AddComponent<ScreenEffectCtrl>();
			}
			return _Instance;
		}
	}

	public bool CityGrayscalecActive;

	public bool UIGrayscalecActive;

	void Awake()
	{
		_Instance = this;
	}
}
