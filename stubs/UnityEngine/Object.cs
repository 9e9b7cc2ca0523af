// Stand-in for the Unity engine (UnityEngine.dll): Unity is the host of this code and is not rebuilt here.
// Object: the base of engine objects, with Unity's null semantics for destroyed objects, Instantiate, Destroy and the object searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int s_NextId;
		readonly int m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
		string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public override int GetHashCode() { return m_InstanceID; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null) return false;
			return Same(this, o);
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// destroyed, or a component made with new and never added to an object: null to Unity
		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed || (o is Component && ((Component)o).m_GameObject == null); }

		static bool Same(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y) { return Same(x, y); }
		public static bool operator !=(Object x, Object y) { return !Same(x, y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		// ---- destruction ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			StandInPlayer.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			// allowDestroyingAssets is ignored in this stub, so anything is destroyed at once;
			// Unity refuses to destroy an asset unless that flag is true.
			obj.DestroyNow();
		}

		[Obsolete("use Object.Destroy instead.")]
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- searches ----

		// the first enabled component of type T on an active object
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in GameObject.s_All)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Behaviour b = c as Behaviour;
					if (!c.m_Destroyed && c is T && (b == null || b.enabled)) return (T)(Object)c;
				}
			}
			return null;
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original) { return Clone(original, null); }

		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

		static Object Clone(Object original, Transform parent)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (srcGo == null)
			{
				// a plain asset (ScriptableObject ...): a shallow copy of its fields
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				// Every instance field is copied here, public or private, serialized or not, and
				// nested objects are shared by reference. Unity's Instantiate copies only
				// serialized fields and copies nested serializable data by value.
				CopyFields(original, copy, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, false);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component) CopyFields(pair.Key, pair.Value, map);
			// the copies come alive as Unity's do: Awake and OnEnable on the active ones
			GameObject.s_All.Add(root);
			foreach (Transform t in root.transform.SelfAndDescendants()) if (t.gameObject != root) GameObject.s_All.Add(t.gameObject);
			root.ActivateTree(true);
			if (original is Component) return map[original];
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false, src.transform.GetType());
			map[src] = go;
			map[src.transform] = go.transform;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, dt = go.transform;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				if (c is Behaviour) ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.m_Children)
			{
				GameObject cgo = CloneTree(child.gameObject, map);
				cgo.transform.m_Parent = dt;
				dt.m_Children.Add(cgo.transform);
			}
			return go;
		}

		// the script's fields, shallow; the engine's own bookkeeping stays with each object. References to objects of the
		// copied tree, alone or in an array or list, are turned to their copies
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				if (IsEngineBase(t)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (map == null || v == null) return v;
			if (v is Object) return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			Array array = v as Array;
			if (array != null && array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && !type.GetGenericArguments()[0].IsValueType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) copy.Add(Remap(item, map));
				return copy;
			}
			return v;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) return false;
			if (f.IsPublic) return true;
			foreach (object a in f.GetCustomAttributes(false)) if (a.GetType().Name == "SerializeField") return true;
			return false;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
		}
	}
}
