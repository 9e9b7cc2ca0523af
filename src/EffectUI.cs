using UnityEngine;

/// <summary>
/// The effects of the login screen (LoginMain.EffectPanel): two groups of effect objects that the
/// prefab assigns, each started when the login screen opens.
/// </summary>
public class EffectUI : MonoBehaviour
{
	public GameObject[] Effects;
	public GameObject[] Effects2;

	public void InitEffectUI()
	{
		Show(Effects);
	}

	public void InitEffectUI2()
	{
		Show(Effects2);
	}

	private void Show(GameObject[] effects)
	{
		if (effects == null)
		{
			return;
		}
		foreach (GameObject effect in effects)
		{
			if (effect != null)
			{
				effect.SetActive(true);
			}
		}
	}
}
