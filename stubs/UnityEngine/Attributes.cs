// Stand-in for the Unity engine (UnityEngine.dll): the editor and serialization attributes the scripts carry.
// Instantiate copies the fields marked SerializeField, as the engine's serialization does; the others only mark
// fields, methods and classes for the Unity editor.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;

		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	// the engine does not limit where it goes (the scripts put it on an enum too)
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public readonly string componentMenu;

		public AddComponentMenu(string menuName) { componentMenu = menuName; }
	}
}
