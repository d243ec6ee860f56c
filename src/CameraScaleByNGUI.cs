/*
 * Every instance is kept in a static list, so Refresh can reapply a scale mode to all live
 * cameras. Orthographic cameras are scaled through their transform. Perspective cameras get their
 * projection matrix rebuilt from the safe area and the clip planes captured in Initialize. Start,
 * Update (on a field of view change) and the Execute context menu all pick the mode from
 * Config.ratio: 0 gives FitAspectRatio, anything else gives Fill.
 */
using UnityEngine;
using System.Collections.Generic;


//모바일카메라에 적용해야함

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class CameraScaleByNGUI : MonoBehaviour
{
	/// <summary>
	/// Awake adds to this list and OnDestroy removes from it. Refresh skips entries that compare
	/// equal to null, such as destroyed objects.
	/// </summary>
	static List<CameraScaleByNGUI> Containers = new List<CameraScaleByNGUI>();

	[SerializeField] Camera target;

	/// <summary>
	/// This is the reference resolution, and aspect is width / height: 1280x720 gives about 1.778.
	/// </summary>
	[SerializeField] int width = 1280;
	[SerializeField] int height = 720;
	float aspect = 1f;

	/// <summary>
	/// These are captured once in Initialize. The perspective matrices use these clip planes, not
	/// the camera's current values.
	/// </summary>
	private float nearClipPlane;
	private float farClipPlane;
	private float fieldOfView;
	private float orthographicSize;


	public static void Refresh(AppMGR.UIScaleMode scaleMode)
	{
		for (int i = 0; i < Containers.Count; i++)
		{
			CameraScaleByNGUI x = Containers[i];

			if (x == null)
				continue;

			x.UpdateScaleMode(scaleMode);
		}
	}

	void Awake()
	{
		Containers.Add(this);
		
	}

	void Start()
	{
		Initialize();
		
		UpdateScaleMode(Config.ratio == 0 ? AppMGR.UIScaleMode.FitAspectRatio : AppMGR.UIScaleMode.Fill);
	}
	
	
	void Initialize()
	{
		if (target == null)
		{
			target = GetComponent<Camera>();
		}
		
		aspect = (float)width / height;
		
		nearClipPlane = target.nearClipPlane;
		farClipPlane = target.farClipPlane;
		fieldOfView = target.fieldOfView;
		orthographicSize = target.orthographicSize;
	}
	
	void OnDestroy()
	{
		Containers.Remove(this);
	}
    void Update()
    {
        if (target == null)
        {
            return;
        }

        // Reapplies the mode once when the camera's field of view differs from the stored value,
        // then stores the new value so the next frame does not repeat it.
        if (fieldOfView != target.fieldOfView)
        {
            UpdateScaleMode(Config.ratio == 0 ? AppMGR.UIScaleMode.FitAspectRatio : AppMGR.UIScaleMode.Fill);
            fieldOfView = target.fieldOfView;
        }
    }
	[ContextMenu("Execute")]
	void Execute()
	{
		UpdateScaleMode(Config.ratio == 0 ? AppMGR.UIScaleMode.FitAspectRatio : AppMGR.UIScaleMode.Fill);
	}
	
	/// <summary>
	/// Returns the UI height in virtual pixels. With 1280x720 on a 2000x1000 screen (aspect 2), the
	/// game aspect 1.778 is narrower, so Fill returns 1280/2 = 640 while FitAspectRatio keeps 720.
	/// Any other mode returns height.
	/// </summary>
	public int ActiveHeight(AppMGR.UIScaleMode scaleMode)
	{
		Vector2 size = NGUITools.screenSize;
		float screenAspect = size.x / size.y;
		float gameAspect = (float)width / height;
		
		if (scaleMode == AppMGR.UIScaleMode.Fill)
		{
			// Match horizontal
			return (gameAspect < screenAspect) ? Mathf.RoundToInt(width / screenAspect) : height;
		}
		else if (scaleMode == AppMGR.UIScaleMode.FitAspectRatio)
		{
			// Match vertical
			return (gameAspect > screenAspect) ? Mathf.RoundToInt(width / screenAspect) : height;
		}
		return height;
	}
	
	public void UpdateScaleMode(AppMGR.UIScaleMode scaleMode)
	{
		// A missing target is resolved here too, so a call from Refresh before Start still has a
		// camera and the captured clip planes.
		if (target == null)
		{
			Initialize();
		}

		if (target.orthographic)
		{
			float scaleHeight = ActiveHeight(scaleMode);
			// For example, an active height of 720 gives 2/720 per virtual pixel.
			float pixelSize = 2f / scaleHeight;

            // The safe area is measured against a 1280x720 base. A 1600x900 safe area gives ratio
            // 1.25, unitSize 1600 and screenRatio 1, so Fill stretches x only when the safe area
            // departs from 16:9.
            float ratio = Screen.safeArea.height / 720.0f;
            float unitSize = 1280.0f * ratio;
            float screenRatio = Screen.safeArea.width / unitSize;
            if (scaleMode == AppMGR.UIScaleMode.Fill)
            {
                transform.localScale = new Vector3(pixelSize * screenRatio, pixelSize, pixelSize);
            }
            else if (scaleMode == AppMGR.UIScaleMode.FitAspectRatio)
            {
                transform.localScale = new Vector3(pixelSize, pixelSize, pixelSize);
            }
		}
		else
		{
			if(scaleMode == AppMGR.UIScaleMode.Fill)
            {
                ApplyFill();
            }
            else
            {
                ApplyRatio();
            }
		}
	}

    private void ApplyFill()
    {
        // The matrix is built at the safe-area aspect, then x is scaled by targetRatio / aspect. A
        // 2:1 safe area with the 16:9 reference gives 2 / 1.778 ≈ 1.125.
        var targetRatio = Screen.safeArea.width / Screen.safeArea.height;
        var matrixOld = Matrix4x4.Perspective(target.fieldOfView, targetRatio, nearClipPlane, farClipPlane);

        target.projectionMatrix =
            Matrix4x4.Scale(new Vector3(targetRatio / aspect, 1.0f, 1.0f)) *
            matrixOld;

        Config.AdjustCameraRenderSpaceToSafeArea(target);
    }

    private void ApplyRatio()
    {
        // The reference aspect is kept. A 4:3 safe area (1.333 < 1.778) scales y by 1.333 / 1.778
        // = 0.75; a wider safe area scales x by aspect / targetRatio instead.
        float targetRatio = Screen.safeArea.width / Screen.safeArea.height;
        var matrixOld = Matrix4x4.Perspective(target.fieldOfView, aspect, nearClipPlane, farClipPlane);

        if (targetRatio < aspect)
            target.projectionMatrix =
            Matrix4x4.Scale(new Vector3(1.0f, targetRatio / aspect, 1.0f)) *
            matrixOld;
        else
            target.projectionMatrix =
            Matrix4x4.Scale(new Vector3(aspect / targetRatio, 1.0f, 1.0f)) *
            matrixOld;

        Config.AdjustCameraRenderSpaceToSafeArea(target);
    }

    public void UpdateScaleCallback(AppMGR.UIScaleMode scaleMode)
	{
	}
}
