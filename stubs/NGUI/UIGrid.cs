// Replaces the NGUI plug-in's layout containers (UIWidgetContainer, UIGrid, UITable): Reposition places the children in rows and columns.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;
	public bool repositionNow;

	// The children that take part in the layout, in child order.
	List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	// Instantiates the prefab as the last child and lays the grid out again.
	public GameObject AddChild(GameObject prefab)
	{
		GameObject go = NGUITools.AddChild(gameObject, prefab);
		Reposition();
		return go;
	}

	// One cell per child, maxPerLine cells a line (0: one line), lines going down (Horizontal) or right (Vertical).
	public void Reposition()
	{
		repositionNow = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z) : new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}

	// Lays the children out once when it starts, and again when asked through repositionNow.
	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (repositionNow) Reposition();
	}
}

public class UITable : UIWidgetContainer
{
	public enum Sorting { None, Alphabetic }

	public int columns;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;
	bool mLate;

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	// Lays the children out from the top left in columns (0: one row), each column as wide and each row as tall as its largest child's widgets.
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = GetChildList();
		int cols = columns > 0 ? columns : Mathf.Max(list.Count, 1);
		int rows = (list.Count + cols - 1) / cols;
		Bounds[] b = new Bounds[list.Count];
		float[] colW = new float[cols], rowH = new float[rows];
		for (int i = 0; i < list.Count; i++)
		{
			b[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], b[i].size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], b[i].size.y);
		}
		float y = 0f;
		for (int r = 0; r < rows; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < list.Count; c++)
			{
				int i = r * cols + c;
				Vector3 p = list[i].localPosition;
				p.x = x + padding.x - b[i].min.x;
				p.y = -y - padding.y - b[i].max.y;
				list[i].localPosition = p;
				x += colW[c] + padding.x * 2f;
			}
			y += rowH[r] + padding.y * 2f;
		}
	}

	// Lays the table out at the end of this frame, after the rows added this frame exist.
	public void RepositionLate() { mLate = true; }

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (repositionNow) Reposition();
	}

	protected virtual void LateUpdate()
	{
		if (mLate) { mLate = false; Reposition(); }
	}
}
