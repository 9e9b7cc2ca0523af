// Stand-in for the Unity engine (UnityEngine.dll): ParticleSystem, the particle effect component. Nothing is
// simulated or drawn here: it holds its play state, its playing time and its settings. Play, Stop, Pause and
// Clear act on the child particle systems too unless told otherwise, as the engine does.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		bool m_Playing, m_Paused;
		float m_Time, m_StartedAt;

		public Color startColor { get; set; } = Color.white;

		public bool isPlaying { get { return m_Playing; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing && !m_Paused; } }

		/// <summary>Seconds the system has played.</summary>
		public float time { get { return m_Playing ? m_Time + Time.time - m_StartedAt : m_Time; } }

		/// <summary>Seconds of one cycle of the system.</summary>
		public float duration { get; set; } = 5f;

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_Playing) continue;
				p.m_Playing = true;
				p.m_Paused = false;
				p.m_StartedAt = Time.time;
			}
		}

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (!p.m_Playing) continue;
				p.m_Time = p.time;
				p.m_Playing = false;
				p.m_Paused = true;
			}
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.m_Playing = p.m_Paused = false;
				p.m_Time = 0f;
			}
		}

		/// <summary>Removes the live particles; the play state stays.</summary>
		public void Clear() { }
		public void Clear(bool withChildren) { }

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}
}
