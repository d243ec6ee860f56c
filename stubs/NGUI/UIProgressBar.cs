// Stands in for NGUI (UIProgressBar, UISlider, UIDragDropItem): a bar holds its value (0 to 1, in
// numberOfSteps steps if set) and runs its onChange list with UIProgressBar.current set when the value
// changes. A drag-drop item follows drags ("OnDragStart", "OnDrag", "OnDragEnd") and, released, goes back to
// where it came from, its grid or table laying it out again. Nothing draws.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			float before = this.value;
			mValue = val;
			if (before != this.value && current == null && NGUITools.GetActive(this))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIDragDropItem : MonoBehaviour
{
	public bool cloneOnDrag;

	[System.NonSerialized] protected Transform mParent;
	[System.NonSerialized] protected bool mDragging;

	protected virtual void OnDragStart()
	{
		if (!enabled || mDragging) return;
		mParent = transform.parent;
		mDragging = true;
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (mDragging && enabled) transform.localPosition += (Vector3)delta;
	}

	protected virtual void OnDragEnd()
	{
		if (mDragging && enabled) OnDragDropRelease(UICamera.hoveredObject);
	}

	/// <summary>Dropped on surface (or nothing): the item goes back under its parent, which lays it out again.</summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mDragging = false;
		if (cloneOnDrag)
		{
			Destroy(gameObject);
			return;
		}
		if (mParent != null && transform.parent != mParent) transform.SetParent(mParent, true);
		UIGrid grid = NGUITools.FindInParents<UIGrid>(transform.parent);
		if (grid != null) grid.repositionNow = true;
		UITable table = NGUITools.FindInParents<UITable>(transform.parent);
		if (table != null) table.repositionNow = true;
	}
}
