using UnityEngine;

/// <summary>
/// Plays a building's working animation (its Animator) while the building produces, and stops it
/// when the building is idle (CityBuildingMgr).
/// </summary>
public class BuildingPlayAnimation : MonoBehaviour
{
	public string CurrentClip;

	private Animator _Animator;

	private Animator BuildingAnimator
	{
		get
		{
			if (_Animator == null)
			{
				_Animator = GetComponentInChildren<Animator>(true);
			}
			return _Animator;
		}
	}

	public void PlayAnimation(string clipName)
	{
		CurrentClip = clipName;
		if (BuildingAnimator != null)
		{
			BuildingAnimator.enabled = true;
			BuildingAnimator.Play(clipName, 0, 0f);
		}
	}

	public void StopAnimation()
	{
		CurrentClip = null;
		if (BuildingAnimator != null)
		{
			BuildingAnimator.enabled = false;
		}
	}
}
