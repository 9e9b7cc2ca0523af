// Replaces the NGUI plug-in's event side (UICamera, UIEventListener, UIEventTrigger). There is no real input here: events reach objects through UICamera.Notify, which sends the NGUI message (OnClick, OnPress ...) to the object's scripts.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static List<UICamera> list = new List<UICamera>();
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// The UI camera that draws the layer.
	public static UICamera FindCameraForLayer(int layer)
	{
		foreach (UICamera cam in list)
		{
			Camera c = cam.cachedCamera;
			if (c != null && (c.cullingMask & (1 << layer)) != 0) return cam;
		}
		return null;
	}

	// True when a UI object with an enabled collider lies under the screen point; that object becomes hoveredObject.
	public static bool Raycast(Vector3 inPos)
	{
		hoveredObject = null;
		int bestDepth = int.MinValue;
		foreach (UICamera cam in list)
		{
			Camera c = cam.cachedCamera;
			if (c == null || !cam.enabled) continue;
			Vector3 world = c.ScreenToWorldPoint(inPos);
			foreach (BoxCollider box in cam.GetComponentsInChildren<BoxCollider>())
			{
				if (!box.enabled) continue;
				UIWidget w = box.GetComponent<UIWidget>();
				if (w == null || !Contains(w.worldCorners, world) || w.depth < bestDepth) continue;
				bestDepth = w.depth;
				hoveredObject = box.gameObject;
			}
		}
		return hoveredObject != null;
	}

	static bool Contains(Vector3[] c, Vector3 p)
	{
		return p.x >= Mathf.Min(c[0].x, c[2].x) && p.x <= Mathf.Max(c[0].x, c[2].x) && p.y >= Mathf.Min(c[0].y, c[2].y) && p.y <= Mathf.Max(c[0].y, c[2].y);
	}

	// Sends an NGUI event (OnClick, OnPress, OnDrag ...) to the object's scripts, its UIEventListener among them.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();

	void OnClick() { EventDelegate.Execute(onClick); }
	void OnPress(bool pressed) { if (pressed) EventDelegate.Execute(onPress); }
}
