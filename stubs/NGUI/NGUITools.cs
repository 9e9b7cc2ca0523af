// Replaces the NGUI plug-in's helpers: NGUITools (child creation and clearing, lookups), NGUIMath, RealTime and NGUIJson.
using System.Collections;
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go == null) return null;
		go.name = prefab.name;
		Attach(parent, go);
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		Attach(parent, go);
		return go.AddComponent<T>();
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		return comp != null ? comp : go.AddComponent<T>();
	}

	// Destroys all children; they leave the parent at once so a following layout no longer sees them. Also called as t.ClearChildren(...).
	public static void ClearChildren(this Transform t, bool immediate = false)
	{
		if (t == null) return;
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			GameObject child = t.GetChild(i).gameObject;
			child.transform.parent = null;
			if (immediate) Object.DestroyImmediate(child);
			else Object.Destroy(child);
		}
	}

	public static void DestroyChildren(Transform t) { ClearChildren(t); }

	// destroys the object, first taking it out of its parent so a following layout no longer sees it
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		UICamera cam = UICamera.FindCameraForLayer(layer);
		return cam != null ? cam.cachedCamera : null;
	}

	// Widgets find their panel when asked, so a re-parented object needs nothing rebuilt.
	public static void MarkParentAsChanged(GameObject go) { }

	public static void ChangedPanel(GameObject go) { MarkParentAsChanged(go); }

	// The box collider under go whose widget is drawn on top (highest depth), or null.
	public static BoxCollider GetMaxDepthBox(GameObject go)
	{
		BoxCollider best = null;
		int bestDepth = int.MinValue;
		foreach (BoxCollider box in go.GetComponentsInChildren<BoxCollider>())
		{
			UIWidget w = box.GetComponent<UIWidget>();
			int d = w != null ? w.depth : int.MinValue + 1;
			if (best == null || d > bestDepth) { best = box; bestDepth = d; }
		}
		return best;
	}
}

public static class NGUIMath
{
	// Offset that moves the rectangle (minRect, maxRect) inside the area, or, when it is larger, makes it cover the area.
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		return new Vector2(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x), Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y));
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		bool larger = max - min > areaMax - areaMin;
		if (larger ? min > areaMin : min < areaMin) return areaMin - min;
		if (larger ? max < areaMax : max > areaMax) return areaMax - max;
		return 0f;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform t) { return CalculateRelativeWidgetBounds(t, t); }

	// Bounds of the active widgets under content, in relativeTo's space; the content's position when it has none.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Bounds b = new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			foreach (Vector3 c in w.worldCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(c);
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }

	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

// NGUI's small JSON helper: objects come back as Hashtable, arrays as ArrayList.
public static class NGUIJson
{
	public static string jsonEncode(object json) { return LitJson.JsonMapper.ToJson(json); }

	public static object jsonDecode(string json)
	{
		try { return Convert(LitJson.JsonMapper.ToObject(json)); }
		catch (LitJson.JsonException) { return null; }
	}

	static object Convert(LitJson.JsonData d)
	{
		if (d == null) return null;
		if (d.IsObject)
		{
			Hashtable h = new Hashtable();
			foreach (string key in d.Keys) h[key] = Convert(d[key]);
			return h;
		}
		if (d.IsArray)
		{
			ArrayList list = new ArrayList();
			for (int i = 0; i < d.Count; i++) list.Add(Convert(d[i]));
			return list;
		}
		if (d.IsString) return (string)d;
		if (d.IsBoolean) return (bool)d;
		if (d.IsInt) return (double)(int)d;
		if (d.IsLong) return (double)(long)d;
		return (double)d;
	}
}
