// Stand-in for the Unity engine (UnityEngine.dll): Unity is the host of this code and is not rebuilt here.
// GameObject: name, tag, layer, active state, its components, and the searches by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		Transform m_Transform;

		public GameObject(string name) : this(name, false, typeof(Transform)) { s_All.Add(this); }

		internal GameObject(string name, bool unused, Type transformType)
		{
			this.name = name;
			m_Transform = (Transform)Activator.CreateInstance(transformType, true);
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for
		/// others.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.gameObject.m_ActiveSelf) return false;
				return !m_Destroyed;
			}
		}

		[Obsolete("gameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) ActivateTree(value);
		}

		// the objects of this tree whose activeInHierarchy changed get OnEnable/Awake or OnDisable, parents first
		internal void ActivateTree(bool active)
		{
			if (active && !activeInHierarchy) return;
			List<Transform> tree = new List<Transform> { m_Transform };
			foreach (Transform c in m_Transform.m_Children.ToArray()) CollectActiveBranch(c, tree);
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.m_Destroyed) continue;
					if (active) StandInPlayer.Activate(b); else StandInPlayer.Deactivate(b, true);
				}
		}

		static void CollectActiveBranch(Transform t, List<Transform> into)
		{
			if (!t.gameObject.m_ActiveSelf) return;
			into.Add(t);
			foreach (Transform c in t.m_Children.ToArray()) CollectActiveBranch(c, into);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type componentType)
		{
			// A destroyed object gives null here, while Unity throws a MissingReferenceException
			// for any call on a destroyed GameObject.
			if (m_Destroyed) return null;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy) StandInPlayer.Activate(b);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return Find<T>(false, false, false); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			// the object itself is searched first even when inactive, as Unity does (a window
			// cloned and hidden at once finds its own screen)
			T[] own = Find<T>(false, false, false);
			if (own.Length > 0) return own[0];
			T[] all = Find<T>(true, false, includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return Find<T>(true, false, false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Find<T>(true, false, includeInactive); }

		public T GetComponentInParent<T>()
		{
			T[] all = Find<T>(false, true, false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInParent<T>() { return Find<T>(false, true, false); }

		// the components of type T on this object, and on its children (depth first) or on its parents
		T[] Find<T>(bool children, bool parents, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			GetComponentsInto(typeof(T), found, children, parents, includeInactive);
			T[] typed = new T[found.Count];
			for (int i = 0; i < typed.Length; i++) typed[i] = (T)(object)found[i];
			return typed;
		}

		void GetComponentsInto(Type type, List<Component> found, bool children, bool parents, bool includeInactive)
		{
			if (!children && !parents)
			{
				foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
				return;
			}
			if (!includeInactive && !activeInHierarchy) return;
			GetComponentsInto(type, found, false, false, false);
			if (parents)
			{
				if (m_Transform.m_Parent != null) m_Transform.m_Parent.gameObject.GetComponentsInto(type, found, false, true, includeInactive);
				return;
			}
			foreach (Transform t in m_Transform.m_Children)
				if (!t.m_Destroyed) t.gameObject.GetComponentsInto(type, found, true, false, includeInactive);
		}

		// ---- messages ----

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!StandInPlayer.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- searches ----

		// an active object by name, or by path "a/b/c" ("/a/b" starts at a root)
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in s_All.ToArray())
			{
				if (go.m_Destroyed || go.name != first || !go.activeInHierarchy) continue;
				if (rooted && go.m_Transform.m_Parent != null) continue;
				if (slash < 0) return go;
				Transform t = go.m_Transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// ---- destruction ----

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			if (activeInHierarchy) ActivateTree(false);
			m_Transform.Detach();
			DestroyTree(m_Transform);
		}

		static void DestroyTree(Transform t)
		{
			foreach (Transform c in t.m_Children.ToArray()) DestroyTree(c);
			GameObject go = t.gameObject;
			foreach (Component c in go.m_Components.ToArray())
				if (!(c is Transform)) c.DestroyComponent(false);
			t.m_Destroyed = true;
			go.m_Destroyed = true;
			s_All.Remove(go);
		}
	}
}
