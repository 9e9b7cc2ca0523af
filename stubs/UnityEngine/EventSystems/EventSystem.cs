// Stand-in for the Unity engine's UI event module (UnityEngine.EventSystems): the event system, pointer event data
// and the drag handler interfaces. No pointer input reaches it here.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

		/// <summary>The event system in use: the first enabled one.</summary>
		public static EventSystem current { get { return s_Enabled.Count > 0 ? s_Enabled[0] : null; } }

		public GameObject currentSelectedGameObject { get; private set; }

		/// <summary>Whether the pointer (touch fingerId) is over a UI object: no pointer reaches the UI here.</summary>
		public bool IsPointerOverGameObject(int pointerId) { return false; }

		void OnEnable() { s_Enabled.Add(this); }
		void OnDisable() { s_Enabled.Remove(this); }
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		/// <summary>Screen position of the pointer.</summary>
		public Vector2 position { get; set; }

		/// <summary>The camera of the object the pointer went into.</summary>
		public Camera enterEventCamera { get; set; }
	}

	public interface IEventSystemHandler
	{
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
