// Stands in for NGUI (UICamera): the UI's event camera. Clicks reach widgets as messages ("OnClick",
// "OnPress", ...) sent to their objects (the host sends them as the player's input); UICamera keeps the
// event state the game reads: the selected object (told by OnSelect), whether all events are ignored,
// whether a screen point is over a UI collider (raycast through the UI cameras), and screen resizes.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public delegate void OnScreenResize();

	public static List<UICamera> list = new List<UICamera>();
	public static bool ignoreAllEvents;
	public static OnScreenResize onScreenResize;
	public static UICamera current;
	public static Camera currentCamera;
	/// <summary>What the last Raycast hit (null if nothing).</summary>
	public static GameObject hoveredObject;

	public LayerMask eventReceiverMask = -1;
	public KeyCode submitKey0 = KeyCode.Return;

	static GameObject s_Selected;
	static Vector2 s_ScreenSize;

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>The object that has the focus; it is told OnSelect(false), the new one OnSelect(true).</summary>
	public static GameObject selectedObject
	{
		get { return s_Selected; }
		set
		{
			if (s_Selected == value) return;
			GameObject old = s_Selected;
			s_Selected = value;
			if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			if (value != null && s_Selected == value) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Whether the mouse is over a UI collider.</summary>
	public static bool isOverUI { get { return Raycast(Input.mousePosition); } }

	/// <summary>Whether the object is held down by the mouse.</summary>
	public static bool IsPressed(GameObject go)
	{
		return go != null && Input.GetMouseButton(0) && Raycast(Input.mousePosition) && hoveredObject == go;
	}

	/// <summary>Casts a ray from each active UI camera through the screen point; true (hoveredObject set) if it hits a collider on the camera's event layers.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		foreach (UICamera cam in list)
		{
			Camera c = cam.cachedCamera;
			if (c == null || !cam.isActiveAndEnabled) continue;
			Vector3 vp = c.ScreenToViewportPoint(inPos);
			if (vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f) continue;
			RaycastHit hit;
			if (Physics.Raycast(c.ScreenPointToRay(inPos), out hit, c.farClipPlane - c.nearClipPlane, c.cullingMask & cam.eventReceiverMask))
			{
				hoveredObject = hit.collider.gameObject;
				currentCamera = c;
				return true;
			}
		}
		hoveredObject = null;
		return false;
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Update()
	{
		current = this;
		currentCamera = cachedCamera;
		Vector2 size = NGUITools.screenSize;
		if (size != s_ScreenSize)
		{
			bool first = s_ScreenSize == Vector2.zero;
			s_ScreenSize = size;
			if (!first && onScreenResize != null) onScreenResize();
		}
	}
}
