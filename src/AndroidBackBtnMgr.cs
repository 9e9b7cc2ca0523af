using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按android返回键的管理器: the screens open on top of each other, each with the action that closes
/// it (PushUI when it opens, PopUI when it closes). The back key (Escape) closes the top one that
/// is still there; ifOpen = false switches the key off while a screen must not be left.
/// </summary>
public class AndroidBackBtnMgr
{
	private class Entry
	{
		public Component UI;
		public Action Close;
	}

	private List<Entry> _Stack = new List<Entry>();

	public bool ifOpen = true;

	public void PushUI(Component ui, Action close)
	{
		Entry entry = new Entry();
		entry.UI = ui;
		entry.Close = close;
		_Stack.Add(entry);
	}

	public void PopUI()
	{
		if (_Stack.Count > 0)
		{
			_Stack.RemoveAt(_Stack.Count - 1);
		}
	}

	public void OnAndroidBtnBackClicked()
	{
		if (!ifOpen)
		{
			return;
		}
		// screens destroyed without PopUI are dropped
		while (_Stack.Count > 0 && _Stack[_Stack.Count - 1].UI == null)
		{
			_Stack.RemoveAt(_Stack.Count - 1);
		}
		if (_Stack.Count == 0)
		{
			return;
		}
		Entry top = _Stack[_Stack.Count - 1];
		if (top.Close != null)
		{
			top.Close();
		}
	}
}
