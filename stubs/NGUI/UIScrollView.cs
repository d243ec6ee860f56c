// Stands in for NGUI (UIScrollView, UIDragScrollView, SpringPanel): a scroll view moves its panel's object and
// the opposite way its clip offset, so the content seems to scroll under a fixed window; it keeps the content
// within the window (at once, or springing back with SpringPanel) and glides on with its momentum.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool smoothDragStart = true;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	/// <summary>The speed the content glides on with after a drag.</summary>
	public Vector3 currentMomentum = Vector3.zero;

	bool mPressed;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }

	/// <summary>The box around the content's widgets, in the scroll view's space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	/// <summary>Moves the content back inside the window if it left it; true if it had to.</summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;
		if (constraint.sqrMagnitude <= 0.1f) return false;
		if (!instant && dragEffect == DragEffect.MomentumAndSpring)
		{
			Vector3 pos = transform.localPosition + constraint;
			pos.x = Mathf.Round(pos.x);
			pos.y = Mathf.Round(pos.y);
			SpringPanel.Begin(p.gameObject, pos, 8f);
		}
		else
		{
			MoveRelative(constraint);
			if (Mathf.Abs(constraint.x) > 0.01f) currentMomentum.x = 0f;
			if (Mathf.Abs(constraint.y) > 0.01f) currentMomentum.y = 0f;
		}
		return true;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Brings the scroll bars in line with the content: this scroll view has none.</summary>
	public void UpdateScrollbars(bool recalculateBounds) { }

	/// <summary>Scrolls to a place given from 0 to 1 on each axis (0,0: the content's top left in the window).</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;
		Vector4 cr = p.baseClipRegion;
		p.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
	}

	/// <summary>Scrolls back to where the content's pivot (contentPivot) meets the window's.</summary>
	public void ResetPosition()
	{
		if (!NGUITools.GetActive(this)) return;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Moves the content by relative, the window staying where it is.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p == null) return;
		Vector2 co = p.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		p.clipOffset = co;
	}

	/// <summary>A press on the content stops it; its release puts the content back inside the window.</summary>
	public void Press(bool pressed)
	{
		mPressed = pressed;
		if (pressed)
		{
			currentMomentum = Vector3.zero;
			DisableSpring();
		}
		else if (restrictWithinPanel && dragEffect == DragEffect.MomentumAndSpring)
		{
			RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
		}
	}

	void LateUpdate()
	{
		if (mPressed || currentMomentum.sqrMagnitude <= 0.0001f * 0.0001f) return;
		Vector3 offset = NGUIMath.SpringDampen(ref currentMomentum, 9f, RealTime.deltaTime);
		MoveRelative(offset);
		if (currentMomentum.magnitude <= 0.0001f)
		{
			currentMomentum = Vector3.zero;
			if (restrictWithinPanel) RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
		}
	}
}

/// <summary>Passes presses on a widget to the scroll view it scrolls.</summary>
public class UIDragScrollView : MonoBehaviour
{
	// The scroll view above it (found when first needed), not a placeholder of its own.
	[System.NonSerialized] public UIScrollView scrollView;

	void OnEnable() { Find(); }

	void Find() { if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform); }

	void OnPress(bool pressed)
	{
		Find();
		if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pressed);
	}
}

/// <summary>Springs a panel's object to a target position, moving its clip offset the opposite way.</summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		UIPanel panel = GetComponent<UIPanel>();
		bool trigger = false;
		Vector3 before = transform.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, RealTime.deltaTime);
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			trigger = true;
		}
		transform.localPosition = after;
		Vector3 offset = after - before;
		Vector2 cr = panel.clipOffset;
		cr.x -= offset.x;
		cr.y -= offset.y;
		panel.clipOffset = cr;
		if (trigger && onFinished != null)
		{
			current = this;
			onFinished();
			current = null;
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
