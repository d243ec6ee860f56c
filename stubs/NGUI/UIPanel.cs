// Stands in for NGUI (UIPanel, UIRoot): a panel holds its alpha, depth, sorting order and clip region (moved
// by clipOffset, which tells onClipMove); the root scales the UI to a virtual screen height as NGUI does.
// Nothing draws.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	public bool useSortingOrder;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] int mSortingOrder;
	[SerializeField] bool mClipping;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int sortingOrder { get { return mSortingOrder; } set { mSortingOrder = value; } }

	// A panel clips when it was given a clip region or scrolls its content (a scroll view's panel).
	bool clips { get { return mClipping || GetComponent<UIScrollView>() != null; } }

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; mClipping = true; }
	}

	/// <summary>Moves the clip region over the content; onClipMove hears of it.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (Mathf.Abs(mClipOffset.x - value.x) <= 0.001f && Mathf.Abs(mClipOffset.y - value.y) <= 0.001f) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	/// <summary>The clip region in local space (centre x, y; width, height), moved by clipOffset; the view without clipping.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			if (clips) return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
			Vector2 size = GetViewSize();
			return new Vector4(0f, 0f, size.x, size.y);
		}
	}

	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	/// <summary>The clip size, or else the screen in the root's virtual pixels.</summary>
	public Vector2 GetViewSize()
	{
		if (clips) return new Vector2(mClipRange.z, mClipRange.w);
		Vector2 size = NGUITools.screenSize;
		UIRoot root = GetComponentInParent<UIRoot>();
		if (root != null) size *= root.pixelSizeAdjustment;
		return size;
	}

	/// <summary>The corners of the view in world space: bottom left, top left, top right, bottom right.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w, x1 = x0 + cr.z, y1 = y0 + cr.w;
			Transform t = transform;
			return new Vector3[] { t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f), t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f) };
		}
	}

	/// <summary>Sets the clip region: centre at (x, y), even width and height of at least 2.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		int w = (Mathf.FloorToInt(width + 0.5f) >> 1) << 1;
		int h = (Mathf.FloorToInt(height + 0.5f) >> 1) << 1;
		baseClipRegion = new Vector4(Mathf.Floor(x + 0.5f), Mathf.Floor(y + 0.5f), Math.Max(w, 2), Math.Max(h, 2));
	}

	/// <summary>How far to move content spanning min..max (local space) to keep it within the clip region.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float ox = cr.z * 0.5f, oy = cr.w * 0.5f;
		return NGUIMath.ConstrainRect(min, max, new Vector2(cr.x - ox, cr.y - oy), new Vector2(cr.x + ox, cr.y + oy));
	}

	/// <summary>Redraws the panel: nothing draws here.</summary>
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool fitWidth;
	public bool fitHeight = true;

	/// <summary>The scaling in force: on a desktop player ConstrainedOnMobiles is Flexible.</summary>
	public Scaling activeScaling { get { return scalingStyle == Scaling.ConstrainedOnMobiles ? Scaling.Flexible : scalingStyle; } }

	/// <summary>The screen height in the UI's virtual pixels.</summary>
	public int activeHeight
	{
		get
		{
			Vector2 screen = NGUITools.screenSize;
			if (activeScaling == Scaling.Flexible) return Mathf.Clamp(Mathf.RoundToInt(screen.y), minimumHeight, maximumHeight);
			float aspect = screen.x / screen.y, initialAspect = (float)manualWidth / manualHeight;
			if (fitWidth && fitHeight) return initialAspect > aspect ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
			if (fitWidth) return Mathf.RoundToInt(manualWidth / aspect);
			if (fitHeight) return manualHeight;
			return initialAspect < aspect ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
		}
	}

	/// <summary>Virtual pixels per screen pixel.</summary>
	public float pixelSizeAdjustment { get { int h = Screen.height; return h > 0 ? (float)activeHeight / h : 1f; } }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void Start() { UpdateScale(); }
	void Update() { UpdateScale(); }

	/// <summary>Scales the root so that activeHeight virtual pixels span 2 world units; anchors follow.</summary>
	public void UpdateScale(bool updateAnchors = true)
	{
		float h = activeHeight;
		if (h <= 0f) return;
		float size = 2f / h;
		Vector3 ls = transform.localScale;
		if (Mathf.Abs(ls.x - size) <= float.Epsilon && Mathf.Abs(ls.y - size) <= float.Epsilon && Mathf.Abs(ls.z - size) <= float.Epsilon) return;
		transform.localScale = new Vector3(size, size, size);
		if (updateAnchors) BroadcastMessage("UpdateAnchors", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The game's scale modes (AppMGR.UIScaleMode: 0 Fill, 1 FitAspectRatio): Fill fills the screen
	/// (the virtual frame may be cut), FitAspectRatio fits the whole 1280x720 frame in.</summary>
	public void UpdateScaleMode(Enum scaleMode)
	{
		bool fit = Convert.ToInt32(scaleMode) == 1;
		scalingStyle = Scaling.Constrained;
		fitWidth = fit;
		fitHeight = fit;
		UpdateScale();
	}
}
