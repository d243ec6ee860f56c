// Stands in for the Unity engine: Camera (and its Skybox). Nothing is rendered; a camera keeps its
// settings and computes its projections for real (screen, viewport and world points, rays), from
// its transform and the screen size (Screen.width/height).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> s_All = new List<Camera>();

        public Camera() { s_All.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }

        /// <summary>The viewport rectangle, in parts of the screen (0..1).</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        private float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        private Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * TargetWidth, r.y * TargetHeight, r.width * TargetWidth, r.height * TargetHeight); }
        }

        /// <summary>
        /// Private and always derived from the pixel rectangle here, while Unity's Camera.aspect is
        /// public and can be set.
        /// </summary>
        private float aspect { get { return pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f; } }

        private Matrix4x4? m_Projection;
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_Projection.HasValue) return m_Projection.Value;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            // Once set, this matrix is kept for good, and later changes to fieldOfView,
            // orthographic or the clip planes have no effect; Unity's Camera has
            // ResetProjectionMatrix to go back to the computed matrix, which this stub lacks.
            set { m_Projection = value; }
        }

        // World to camera space: Unity's camera looks down its -z, so z is flipped.
        private Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
        }
        private Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        public static Camera main
        {
            get
            {
                foreach (var c in s_All)
                    if (c != null && c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = clip.w != 0f ? clip.w : 1f;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -cam.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // position.z is the distance in front of the camera.
            Matrix4x4 inv = projectionMatrix.inverse;
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
            Vector3 nearPt = inv.MultiplyPoint(new Vector3(nx, ny, -1f));
            Vector3 farPt = inv.MultiplyPoint(new Vector3(nx, ny, 1f));
            Vector3 dir = farPt - nearPt;
            Vector3 cam;
            if (orthographic) cam = new Vector3(nearPt.x, nearPt.y, -position.z);
            else cam = dir.z != 0f ? dir * (-position.z / dir.z) : Vector3.zero;
            return cameraToWorldMatrix.MultiplyPoint3x4(cam);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }

        /// <summary>
        /// Private here, though Unity's Camera.ViewportPointToRay, pixelRect, worldToCameraMatrix
        /// and cameraToWorldMatrix are all public.
        /// </summary>
        private Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 a = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 b = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }

    /// <summary>The sky a camera draws behind everything: it holds its material.</summary>
    public sealed class Skybox : Behaviour
    {
        public Material material { get; set; }
    }
}
