// Stands in for NGUI (UIGrid, UITable): containers that lay their children out, a grid in fixed cells, a table
// by the size of each child's widgets. They lay out once when they start and again on Reposition() or the
// frame after repositionNow is set, then tell onReposition. Inactive children are left out (hideInactive).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlike NGUI's UIGrid, this one has no animateSmoothly or keepWithinPanel. Reposition always
/// moves the children straight to their cells and never holds them within a panel. NGUI can also
/// animate them there and keep the content within its panel.
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	/// <summary>Setting it to true lays the grid out on the next update.</summary>
	public bool repositionNow { set { if (value) enabled = true; } }

	/// <summary>The children to lay out, sorted as asked.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
		{
			if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
			else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
			else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
			else if (onCustomSort != null) list.Sort(onCustomSort);
		}
		return list;
	}

	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		Reposition();
		enabled = false;
	}

	public virtual void Reposition()
	{
		ResetPosition(GetChildList());
		if (onReposition != null) onReposition();
	}

	/// <summary>Puts the children in cells, maxPerLine a line (0: one line), then shifts them by the pivot.</summary>
	protected virtual void ResetPosition(List<Transform> list)
	{
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else pos = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, pos.z) : new Vector3(cellWidth * y, -cellHeight * x, pos.z);
			t.localPosition = pos;
			maxX = Math.Max(maxX, x);
			maxY = Math.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (pivot == UIWidget.Pivot.TopLeft) return;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx, fy;
		if (arrangement == Arrangement.Horizontal) { fx = Mathf.Lerp(0f, maxX * cellWidth, po.x); fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y); }
		else { fx = Mathf.Lerp(0f, maxY * cellWidth, po.x); fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y); }
		foreach (Transform t in list)
		{
			Vector3 pos = t.localPosition;
			pos.x -= fx;
			pos.y -= fy;
			t.localPosition = pos;
		}
	}
}

/// <summary>
/// Like the grid above, this table lacks NGUI's keepWithinPanel option. NGUI can hold the table's
/// content within its panel after repositioning, but here the laid-out positions are left as they
/// are.
/// </summary>
public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public int columns;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	public bool repositionNow { set { if (value) enabled = true; } }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		Reposition();
		enabled = false;
	}

	public virtual void Reposition()
	{
		RepositionVariableSize(GetChildList());
		if (onReposition != null) onReposition();
	}

	static void Encapsulate(ref Bounds into, Bounds b)
	{
		Vector3 min = Vector3.Min(into.min, b.min), max = Vector3.Max(into.max, b.max);
		into.center = (min + max) * 0.5f;
		into.size = max - min;
	}

	// Each child takes the room of its widgets' box: columns to a row (0: one row), rows as tall as their
	// tallest child, columns as wide as their widest, padding around each.
	protected void RepositionVariableSize(List<Transform> children)
	{
		int rowCount = columns > 0 ? children.Count / columns + 1 : 1;
		int colCount = columns > 0 ? columns : children.Count;
		Bounds[,] bounds = new Bounds[rowCount, colCount];
		Bounds[] boundsCols = new Bounds[colCount];
		Bounds[] boundsRows = new Bounds[rowCount];
		int x = 0, y = 0;
		foreach (Transform t in children)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
			Vector3 scale = t.localScale;
			b.min = Vector3.Scale(b.min, scale);
			b.max = Vector3.Scale(b.max, scale);
			bounds[y, x] = b;
			Encapsulate(ref boundsCols[x], b);
			Encapsulate(ref boundsRows[y], b);
			if (++x >= columns && columns > 0) { x = 0; ++y; }
		}
		x = 0; y = 0;
		float xOffset = 0f, yOffset = 0f;
		Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);
		foreach (Transform t in children)
		{
			Bounds b = bounds[y, x], bc = boundsCols[x], br = boundsRows[y];
			Vector3 pos = t.localPosition;
			pos.x = xOffset + b.extents.x - b.center.x;
			pos.x -= Mathf.Lerp(0f, b.max.x - b.min.x - bc.max.x + bc.min.x, po.x) - padding.x;
			if (direction == Direction.Down)
			{
				pos.y = -yOffset - b.extents.y - b.center.y;
				pos.y += Mathf.Lerp(b.max.y - b.min.y - br.max.y + br.min.y, 0f, po.y) - padding.y;
			}
			else
			{
				pos.y = yOffset + b.extents.y - b.center.y;
				pos.y -= Mathf.Lerp(0f, b.max.y - b.min.y - br.max.y + br.min.y, po.y) - padding.y;
			}
			xOffset += bc.size.x + padding.x * 2f;
			t.localPosition = pos;
			if (++x >= columns && columns > 0) { x = 0; ++y; xOffset = 0f; yOffset += br.size.y + padding.y * 2f; }
		}
		if (pivot == UIWidget.Pivot.TopLeft) return;
		po = NGUIMath.GetPivotOffset(pivot);
		Bounds all = NGUIMath.CalculateRelativeWidgetBounds(transform);
		float fx = Mathf.Lerp(0f, all.size.x, po.x), fy = Mathf.Lerp(-all.size.y, 0f, po.y);
		foreach (Transform t in children)
		{
			Vector3 pos = t.localPosition;
			pos.x -= fx;
			pos.y -= fy;
			t.localPosition = pos;
		}
	}
}
