// Stand-in for the Unity engine (UnityEngine.dll): Unity is the host of this code and is not rebuilt here.
// Behaviour: a component that can be enabled and disabled; the player loop calls OnEnable/OnDisable when that changes.
namespace UnityEngine
{
	public partial class Behaviour : Component
	{
		internal bool m_Enabled = true;
		// player-loop state: Awake called, OnEnable called (and not yet OnDisable), Start called
		internal bool m_Awoken, m_OnEnabled, m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy) return;
				if (value) StandInPlayer.Activate(this); else StandInPlayer.Deactivate(this, false);
			}
		}

	}
}
