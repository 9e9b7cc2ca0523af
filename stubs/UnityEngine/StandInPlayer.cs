// Stand-in for the Unity engine (UnityEngine.dll): the player loop Unity runs around the scripts (not a Unity name:
// the stand-in's own entry, used by Player/ and tests). Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy
// are found by name through reflection, as Unity does; coroutines, Invoke and Destroy are served each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class StandInPlayer
	{
		// game time simulated per frame: ~30 frames a second
		internal const float FrameTime = 1f / 30f;

		static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();

		class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Due, Repeat; }

		public static bool QuitRequested { get; internal set; }

		// runs frames until Application.Quit or maxFrames (0 = no limit), then the quit messages. Frames are paced so that
		// game time does not run ahead of the real clock, as a player's frame rate does: replies from the network come
		// within the game time the scripts wait for them
		public static void Run(int maxFrames)
		{
			for (int n = 0; !QuitRequested && (maxFrames == 0 || n < maxFrames); n++)
			{
				Frame();
				double ahead = Time.time - Time.realtimeSinceStartup;
				if (ahead > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(Math.Min(ahead, FrameTime)));
			}
			foreach (Behaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed) CallMethod(b, "OnApplicationQuit", null, false);
		}

		public static void Frame()
		{
			Time.NextFrame();
			CallLive("FixedUpdate");
			foreach (Behaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_OnEnabled && !b.m_Started) StartBehaviour(b);
			CallLive("Update");
			RunInvokes();
			ResumeCoroutines(false);
			CallLive("LateUpdate");
			ResumeCoroutines(true);
			RunDestroys();
			SceneManager.ProcessPendingLoad();
		}

		// a frame's message to the started behaviours that are still enabled on an active object when their turn comes
		static void CallLive(string message)
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_OnEnabled && b.m_Started) CallMethod(b, message, null, false);
		}

		static void StartBehaviour(Behaviour b)
		{
			b.m_Started = true;
			IEnumerator routine = CallMethod(b, "Start", null, false) as IEnumerator;
			if (routine != null && b is MonoBehaviour && !b.m_Destroyed) StartCoroutine((MonoBehaviour)b, routine);
		}

		// ---- activation ----

		internal static void Activate(Behaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				s_Behaviours.Add(b);
				CallMethod(b, "Awake", null, false);
			}
			if (b.m_Destroyed || !b.m_Enabled || b.m_OnEnabled || !b.gameObject.activeInHierarchy) return;
			b.m_OnEnabled = true;
			CallMethod(b, "OnEnable", null, false);
		}

		// a disabled behaviour keeps its coroutines; a deactivated object's coroutines end
		internal static void Deactivate(Behaviour b, bool objectDeactivated)
		{
			if (objectDeactivated) StopCoroutines(b, c => true);
			if (!b.m_OnEnabled) return;
			b.m_OnEnabled = false;
			CallMethod(b, "OnDisable", null, false);
		}

		internal static void DestroyBehaviour(Behaviour b, bool disable)
		{
			if (disable) Deactivate(b, true);
			StopCoroutines(b, c => true);
			s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, b));
			if (b.m_Awoken) CallMethod(b, "OnDestroy", null, false);
			s_Behaviours.Remove(b);
		}

		// ---- Destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
		}

		static void RunDestroys()
		{
			List<KeyValuePair<Object, float>> due = s_Destroys.FindAll(d => d.Value <= Time.time);
			s_Destroys.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due)
				if (d.Key) d.Key.DestroyNow();
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, owner) && (method == null || i.Method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_Invokes.ToArray())
			{
				if (i.Due > Time.time || !s_Invokes.Contains(i)) continue;
				if (i.Repeat > 0f) i.Due += i.Repeat; else s_Invokes.Remove(i);
				if (i.Owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (FindMethod(i.Owner.GetType(), i.Method, false) == null)
					Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
				else
					CallMethod(i.Owner, i.Method, null, false);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		// a coroutine that ends lets those that wait on it go on at once
		static void Step(Coroutine c)
		{
			c.Step();
			if (!c.m_Done) return;
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (!w.m_Done && w.WaitsFor(c)) Step(w);
		}

		internal static void StopCoroutines(Behaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (ReferenceEquals(c.m_Owner, owner) && which(c)) { c.m_Done = true; s_Coroutines.Remove(c); }
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && c.Ready(endOfFrame)) Step(c);
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// ---- messages by name ----

		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			var key = (type, name, withArgument);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (n == 1 && withArgument)) { found = m; if (n == (withArgument ? 1 : 0)) break; }
				}
			s_Methods[key] = found;
			return found;
		}

		// calls target's method by name (no argument, or the one argument when it takes one);
		// an exception in it is logged and the loop goes on, as Unity does
		internal static object CallMethod(object target, string name, object argument, bool withArgument)
		{
			MethodInfo m = FindMethod(target.GetType(), name, withArgument || argument != null);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { argument } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		// SendMessage to the behaviours of one active object; true when one of them has the method
		internal static bool SendMessageTo(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed || FindMethod(c.GetType(), name, true) == null) continue;
				received = true;
				CallMethod(c, name, value, true);
			}
			return received;
		}
	}
}
