using UnityEngine;

/// <summary>
/// The tip that invites a player without an alliance to join one, over the city. isMain: opened
/// from the main city, where the join screen itself is not opened (AllianceMgr.OpenAllianceJoinTipsUI).
/// One tip shows at a time (Instance); the guide closes it.
/// </summary>
public class AllianceJoinTipUI : MonoBehaviour
{
	public static AllianceJoinTipUI Instance;

	public bool IsMain;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(Instance.gameObject);
		}
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void InitAllianceTipUI(bool isMain)
	{
		IsMain = isMain;
		gameObject.SetActive(true);
	}
}
