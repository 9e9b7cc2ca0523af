// Stand-in for the Unity engine (UnityEngine.dll): Unity is the host of this code and is not rebuilt here.
// MonoBehaviour: the base of the game's scripts; coroutines and Invoke run in the stand-in's player loop (StandInPlayer).
using System.Collections;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new System.NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return StandInPlayer.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)StandInPlayer.CallMethod(this, methodName, null, false));
			if (c != null) c.m_Name = methodName;
			return c;
		}

		// Unity stops by name only the coroutines started by name; one started from an IEnumerator goes on
		public void StopCoroutine(string methodName) { StandInPlayer.StopCoroutines(this, c => c.m_Name == methodName); }

		public void StopCoroutine(Coroutine routine) { StandInPlayer.StopCoroutines(this, c => c == routine); }

		public void StopAllCoroutines() { StandInPlayer.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { StandInPlayer.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { StandInPlayer.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { StandInPlayer.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { StandInPlayer.CancelInvoke(this, methodName); }
	}
}
