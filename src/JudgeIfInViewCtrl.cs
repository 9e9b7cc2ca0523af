using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the city's view-dependent objects (JudgeJfInView) and, after the city camera moved or
/// zoomed, shows those inside its view and hides the others.
/// </summary>
public class JudgeIfInViewCtrl : MonoBehaviour
{
	public static JudgeIfInViewCtrl Instance;

	public Camera ViewCamera;

	private List<JudgeJfInView> _ViewItems = new List<JudgeJfInView>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void AddViewItem(JudgeJfInView item)
	{
		if (item == null || _ViewItems.Contains(item))
		{
			return;
		}
		_ViewItems.Add(item);
		item.SetInView(IsInView(item));
	}

	public void RemoveJudegeIfInView(JudgeJfInView item)
	{
		_ViewItems.Remove(item);
	}

	public void ProcessInVewActive()
	{
		for (int i = _ViewItems.Count - 1; i >= 0; i--)
		{
			if (_ViewItems[i] == null)
			{
				_ViewItems.RemoveAt(i);
				continue;
			}
			_ViewItems[i].SetInView(IsInView(_ViewItems[i]));
		}
	}

	private bool IsInView(JudgeJfInView item)
	{
		if (ViewCamera == null)
		{
			return true;
		}
		Vector3 pos = ViewCamera.WorldToViewportPoint(item.transform.position);
		float margin = item.Margin;
		return pos.x >= -margin && pos.x <= 1f + margin && pos.y >= -margin && pos.y <= 1f + margin;
	}
}
