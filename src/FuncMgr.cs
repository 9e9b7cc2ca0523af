/*
 * Queues method calls by name and runs them later through SendMessage on this GameObject. Each
 * Update runs entries from the front of the queue for as long as the head entry has no Wait, or
 * its Wait returns false. The first head whose Wait returns true stops the loop, so entries behind
 * it also wait and the order is kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 延迟调用：界面忙时把方法名和参数排队，等待条件不再成立时再对本物体发消息调用
/// </summary>
public class FuncMgr : MonoBehaviour
{
	public class FuncInfo
	{
		public string FuncName;
		public object Param;
		public Func<bool> Wait;
		public bool Once;
	}

	/// <summary>
	/// The queue is in call order; index 0 always runs next.
	/// </summary>
	private List<FuncInfo> _Funcs = new List<FuncInfo>();

	public FuncInfo GetFuncInfo(string funcName, object param, Func<bool> wait, bool once)
	{
		return new FuncInfo { FuncName = funcName, Param = param, Wait = wait, Once = once };
	}

	/// <summary>first为真时插到队首</summary>
	public void Add(FuncInfo info, bool first)
	{
		// For a Once entry, the add is skipped when any entry with the same name is already
		// queued; non-Once entries may repeat.
		if (info.Once && _Funcs.Exists(f => f.FuncName == info.FuncName))
		{
			return;
		}
		if (first)
		{
			_Funcs.Insert(0, info);
		}
		else
		{
			_Funcs.Add(info);
		}
	}

	void Update()
	{
		// Wait is checked again on every pass, so several entries can run in one frame. An entry
		// queued while this loop runs is also picked up in the same frame.
		while (_Funcs.Count > 0 && (_Funcs[0].Wait == null || !_Funcs[0].Wait()))
		{
			FuncInfo info = _Funcs[0];
			_Funcs.RemoveAt(0);
			// With DontRequireReceiver, a name that has no matching method is dropped without an
			// error.
			gameObject.SendMessage(info.FuncName, info.Param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
