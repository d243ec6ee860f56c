// Stands in for NGUI (UIRect, UIWidget, UIGeometry): the base of NGUI's rectangles and widgets. A widget
// holds its color, alpha, depth, size, pivot and anchors; nothing draws, so its geometry stays empty. Its
// alpha as seen on screen (finalAlpha) is its own times that of the panels above it.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	public abstract float alpha { get; set; }

	/// <summary>The alpha seen on screen: this one's times the panels' above it.</summary>
	public virtual float finalAlpha
	{
		get
		{
			Transform from = this is UIPanel ? transform.parent : transform;
			UIPanel p = from != null ? from.GetComponentInParent<UIPanel>() : null;
			return p != null ? alpha * p.finalAlpha : alpha;
		}
	}

	public bool isAnchored { get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; } }

	/// <summary>Moves the edges that have an anchor target to the target's edges plus the absolute offsets.</summary>
	public virtual void UpdateAnchors()
	{
		UIWidget w = this as UIWidget;
		if (w == null || !isAnchored) return;
		Vector3 pos = transform.localPosition;
		Vector2 po = w.pivotOffset;
		float left = pos.x - po.x * w.width, bottom = pos.y - po.y * w.height;
		float right = left + w.width, top = bottom + w.height;
		left = Edge(leftAnchor, left, true);
		right = Edge(rightAnchor, right, true);
		bottom = Edge(bottomAnchor, bottom, false);
		top = Edge(topAnchor, top, false);
		w.width = Mathf.RoundToInt(right - left);
		w.height = Mathf.RoundToInt(top - bottom);
		transform.localPosition = new Vector3(left + po.x * w.width, bottom + po.y * w.height, pos.z);
	}

	float Edge(AnchorPoint a, float current, bool horizontal)
	{
		if (a.target == null || transform.parent == null) return current;
		UIWidget tw = a.target.GetComponent<UIWidget>();
		Vector3 c = transform.parent.InverseTransformPoint(a.target.position);
		float size = tw != null ? (horizontal ? tw.width : tw.height) : 0f;
		float start = (horizontal ? c.x : c.y) - (tw != null ? (horizontal ? tw.pivotOffset.x : tw.pivotOffset.y) * size : 0f);
		return start + a.relative * size + a.absolute;
	}
}

public class UIGeometry
{
	public List<Vector3> verts = new List<Vector3>();
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	public bool autoResizeBoxCollider;

	[NonSerialized] public UIGeometry geometry = new UIGeometry();

	public Color color { get { return mColor; } set { mColor = value; } }

	/// <summary>The panel the widget belongs to (on its object or above).</summary>
	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(transform); } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			// NGUI keeps the widget where it is on screen: its position moves with the pivot.
			Vector2 before = pivotOffset;
			mPivot = value;
			Vector2 after = pivotOffset;
			Vector3 pos = transform.localPosition;
			pos.x += (after.x - before.x) * mWidth;
			pos.y += (after.y - before.y) * mHeight;
			transform.localPosition = pos;
		}
	}

	/// <summary>Where the pivot sits in the rectangle: (0,0) bottom left to (1,1) top right.</summary>
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			int w = Math.Max(value, minWidth);
			if (mWidth == w) return;
			mWidth = w;
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int h = Math.Max(value, minHeight);
			if (mHeight == h) return;
			mHeight = h;
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>The corners in local space: bottom left, top left, top right, bottom right.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public virtual Material material { get; set; }
	public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { } }

	/// <summary>Sizes the widget to its content (the sprite or texture); a widget without content keeps its size.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}

	/// <summary>Fits the BoxCollider on this object, if any, to the widget's rectangle.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector2 po = pivotOffset;
		box.center = new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, box.center.z);
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}
}
