// Stands in for NGUI (NGUITools, NGUIMath, RealTime, UIWidgetContainer): the helpers NGUI's classes and the
// game call: adding children and widgets, destroying children, screen size, pivots, springs, widget bounds.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The base of NGUI's widget containers (grids, tables, buttons, bars).</summary>
public abstract class UIWidgetContainer : MonoBehaviour { }

public static class RealTime
{
	/// <summary>Seconds since the start, not slowed by Time.timeScale.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public static class NGUITools
{
	public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>A child of parent: a new empty object, or a clone of prefab; it takes the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
		if (prefab != null) go.name = prefab.name;
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A new child object carrying a widget of type T, drawn above the widgets already under go.</summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) if (w.depth >= depth) depth = w.depth + 1;
		GameObject child = AddChild(go, null);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.width = 100;
		widget.height = 100;
		widget.depth = depth;
		return widget;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount > 0)
		{
			Transform child = t.GetChild(0);
			child.SetParent(null, true);
			Object.Destroy(child.gameObject);
		}
	}

	public static void DestroyChildren(GameObject go) { if (go != null) DestroyChildren(go.transform); }

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		return trans != null ? trans.GetComponentInParent<T>() : null;
	}
}

public static class NGUIMath
{
	/// <summary>The index wrapped into 0..max-1 (looping backwards too).</summary>
	public static int RepeatIndex(int val, int max)
	{
		if (max < 1) return 0;
		while (val < 0) val += max;
		while (val >= max) val -= max;
		return val;
	}

	/// <summary>Where the pivot sits in a rectangle: (0,0) bottom left to (1,1) top right.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	// NGUI's spring: each millisecond closes 0.1% * strength of the gap.
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		return 1f - Mathf.Pow(1f - 0.001f * strength, ms);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	/// <summary>Slows the velocity down and returns how far it carried over deltaTime.</summary>
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		float dampening = 1f - strength * 0.001f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float total = Mathf.Pow(dampening, ms);
		Vector3 travelled = velocity * ((total - 1f) / Mathf.Log(dampening));
		velocity = velocity * total;
		return travelled * 0.06f;
	}

	/// <summary>How far to move a rectangle to bring it inside an area (centred on it when it is bigger).</summary>
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
		if (contentX > areaX) { float diff = contentX - areaX; minArea.x -= diff; maxArea.x += diff; }
		if (contentY > areaY) { float diff = contentY - areaY; minArea.y -= diff; maxArea.y += diff; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	/// <summary>The box around the widgets under content (itself included), in relativeTo's space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive = false)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			foreach (Vector3 c in w.localCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(c));
				if (!any) { min = max = p; any = true; }
				else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
		}
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		if (any) { b.center = (min + max) * 0.5f; b.size = max - min; }
		return b;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive = false)
	{
		return CalculateRelativeWidgetBounds(trans, trans, considerInactive);
	}
}
