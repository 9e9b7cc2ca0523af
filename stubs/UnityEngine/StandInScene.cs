// Stand-in for the Unity engine (UnityEngine.dll): the references a loaded scene gives its objects (not a Unity name:
// the stand-in's own, used by Player/ and tests). Scenes are engine assets and are not written here, so a serialized
// field of GameObject or component type that the scene would have set gets a blank placeholder object instead, as
// missing art is blank. Called before the root object is activated, so Awake sees the references, as after a load.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandInScene
	{
		// what each scene holds, by name: its root objects, made by the given action when the scene is loaded (Player/
		// gives the scenes it makes); a scene with none loads empty
		public static readonly Dictionary<string, Action> Contents = new Dictionary<string, Action>();

		internal static void Load(string scene)
		{
			Action make;
			if (scene != null && Contents.TryGetValue(scene, out make)) make();
		}

		// a root object of the scene with its components and their references to the given depth, not yet active: the
		// caller activates it once it is whole
		public static GameObject CreateRoot(string name, int depth, params Type[] components)
		{
			GameObject root = new GameObject(name);
			root.SetActive(false);
			foreach (Type type in components) FillReferences(root.AddComponent(type), depth);
			return root;
		}

		// fills the component's null serialized references: one of a type that its object or a parent carries is that
		// one (a panel's link back to its screen); any other is a new blank child object named after the field,
		// carrying the field's component type, whose own references are filled in turn while depth lasts
		public static void FillReferences(Component owner, int depth)
		{
			if (depth <= 0) return;
			for (Type t = owner.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type type = f.FieldType;
					bool isObject = type == typeof(GameObject);
					if (!Object.IsSerialized(f) || f.GetValue(owner) != null) continue;
					if (!isObject && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type) && type != typeof(Transform))) continue;
					Component near = null;
					for (Transform p = owner.transform; p != null && !isObject && near == null; p = p.m_Parent) near = p.gameObject.GetComponent(type);
					if (near != null) { f.SetValue(owner, near); continue; }
					GameObject go = new GameObject(f.Name);
					go.transform.SetParent(owner.transform, false);
					Component placeholder = isObject ? null : type == typeof(Transform) ? go.transform : go.AddComponent(type);
					f.SetValue(owner, isObject ? (object)go : placeholder);
					if (placeholder != null) FillReferences(placeholder, depth - 1);
				}
		}
	}
}
