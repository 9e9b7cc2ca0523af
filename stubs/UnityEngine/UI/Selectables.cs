// Stand-in for the Unity engine's UI module (UnityEngine.UI): the interactive widgets (Button, Slider). No pointer
// reaches them here; what the code sets is held and the button's onClick calls its listeners when invoked.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float m_Value;

		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;

		/// <summary>The value, kept between minValue and maxValue.</summary>
		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
		}
	}
}
