// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction, an event whose listeners are
// added and removed at run time and called in order by Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Listeners.Add(call); }

		/// <summary>Removes the listener (every time it was added).</summary>
		public void RemoveListener(UnityAction call) { m_Listeners.RemoveAll(l => l == call); }

		public void Invoke()
		{
			foreach (UnityAction l in m_Listeners.ToArray())
				l();
		}
	}
}
