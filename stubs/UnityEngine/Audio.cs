// Stand-in for the Unity engine (UnityEngine.dll): AudioClip and AudioSource. There is no sound device here: the
// source holds its clip, settings and play state.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>Length in seconds.</summary>
		public float length { get; internal set; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }

		/// <summary>Plays the clip once over whatever the source plays; it does not change the source's clip or state.</summary>
		public void PlayOneShot(AudioClip clip) { }
	}
}
