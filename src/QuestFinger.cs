using UnityEngine;

/// <summary>
/// The guide finger that points at a quest's target; over land it shows its land animation.
/// </summary>
public class QuestFinger : MonoBehaviour
{
	public GameObject LandAnimation;

	public void ShowLandAnimation()
	{
		gameObject.SetActive(true);
		if (LandAnimation != null)
		{
			LandAnimation.SetActive(true);
		}
	}
}
