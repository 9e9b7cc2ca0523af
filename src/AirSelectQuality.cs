/*
 * Keeps the list of selectable qualities and the current choice. Initial must run before
 * SelectQual. SelectQual replaces an unknown quality with the first one in the list, shows it in
 * the label, and can call the refresh callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飞机阶级选择：列出可选的品质，选中一个时通知刷新
/// </summary>
public class AirSelectQuality : MonoBehaviour
{
	public UILabel QualLabel;
	private List<int> _Quals = new List<int>();
	private Action<int> _EventRefresh;
	public int CurQual { get; private set; }
	public bool IsInitialItems { get; private set; }

	public void Initial(List<int> quals, Action<int> eventRefresh)
	{
		_Quals = quals ?? new List<int>();
		_EventRefresh = eventRefresh;
		IsInitialItems = true;
	}

	public void SelectQual(int qual, bool notify = true)
	{
		// With an empty list, any value is accepted as given.
		if (!_Quals.Contains(qual) && _Quals.Count > 0)
		{
			qual = _Quals[0];
		}
		CurQual = qual;
		if (QualLabel != null)
		{
			QualLabel.text = qual.ToString();
			QualLabel.color = AirItemList.GetqualityLineIcon(qual);
		}
		// Passing notify as false sets the selection and label without calling the refresh
		// callback.
		if (notify && _EventRefresh != null)
		{
			_EventRefresh(qual);
		}
	}
}
