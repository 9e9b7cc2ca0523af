// Stand-in for the Unity engine (UnityEngine.dll): the legacy Animation component, AnimationClip, the Animator and
// its RuntimeAnimatorController. Nothing is animated here: they hold which clip or state plays.
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		/// <summary>Whether a clip plays: the clips are engine assets that are not here, so none does.</summary>
		public bool isPlaying { get { return false; } }
	}

	public sealed class AnimationClip : Object
	{
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
	}

	public sealed class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		/// <summary>The state last asked to play, its layer and normalized time.</summary>
		internal string m_State;
		internal int m_Layer;
		internal float m_NormalizedTime;

		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_State = stateName;
			m_Layer = layer;
			m_NormalizedTime = normalizedTime;
		}
	}
}
