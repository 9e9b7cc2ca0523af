using UnityEngine;

/// <summary>
/// Keeper of the world's battle panels. WorldUIMain shows them each time the view moves from the
/// city to the world; the keeper is made on first use.
/// </summary>
public class WorldBattleManager : MonoBehaviour
{
	private static WorldBattleManager _instance;

	public static WorldBattleManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("WorldBattleManager").AddComponent<WorldBattleManager>();
			}
			return _instance;
		}
	}

	public void ShowCityWorldPanelActive()
	{
		gameObject.SetActive(true);
	}
}
