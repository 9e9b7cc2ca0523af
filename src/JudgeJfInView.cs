using UnityEngine;

/// <summary>
/// Marks a city object (building effect, animation) that is shown only while it is inside the
/// city camera's view; JudgeIfInViewCtrl decides. Margin widens the view, in viewport units.
/// </summary>
public class JudgeJfInView : MonoBehaviour
{
	public float Margin = 0.1f;

	public bool IsInView = true;

	public void SetInView(bool inView)
	{
		IsInView = inView;
		if (gameObject.activeSelf != inView)
		{
			gameObject.SetActive(inView);
		}
	}
}
