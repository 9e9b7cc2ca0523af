// Stand-in for the Unity engine (UnityEngine.dll): coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// an object that waits as long as keepWaiting is true (WWW is one)
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	// a running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what the top one waits for
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal string m_Name;
		object m_Wait;
		int m_ResumeFrame;
		float m_ResumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal bool WaitsFor(Coroutine other) { return m_Wait == other; }

		internal bool Ready(bool endOfFrame)
		{
			if ((m_Wait is WaitForEndOfFrame) != endOfFrame || Time.frameCount < m_ResumeFrame) return false;
			if (m_Wait is WaitForSeconds) return Time.time >= m_ResumeTime;
			if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
			if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
			return true;
		}

		internal void Step()
		{
			while (!m_Done)
			{
				if (m_Stack.Count == 0) { m_Done = true; return; }
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); m_Done = true; return; }
				if (m_Done) return;
				if (!more) { m_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { m_Stack.Push((IEnumerator)y); continue; }
				m_Wait = y;
				m_ResumeFrame = y is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
				if (y is WaitForSeconds) m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}
	}
}
