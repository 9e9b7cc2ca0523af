// Replaces the NGUI plug-in's EventDelegate: a callback (or a public method of a target looked up by name) kept in the widgets' event lists.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public object obj;
	}

	public bool oneShot;
	MonoBehaviour mTarget;
	Callback mCallback;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		if (target != null && !string.IsNullOrEmpty(methodName))
		{
			mMethod = Array.Find(target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == methodName);
			if (mMethod != null)
			{
				ParameterInfo[] infos = mMethod.GetParameters();
				mParameters = new Parameter[infos.Length];
				for (int i = 0; i < infos.Length; i++) mParameters[i] = new Parameter();
			}
		}
	}

	public Parameter[] parameters { get { return mParameters; } }

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mMethod == null) return false;
		object[] args = new object[mParameters.Length];
		for (int i = 0; i < args.Length; i++) args[i] = mParameters[i].obj;
		mMethod.Invoke(mTarget, args);
		return true;
	}

	bool Same(Callback call) { return mCallback != null && mCallback.Equals(call); }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { i++; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			i++;
		}
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		// A null list gives null here without a message, whereas NGUI also logs a warning that the
		// list is null.
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Same(callback)) return d;
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}
}
