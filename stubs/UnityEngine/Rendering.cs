// Stands in for the Unity engine: renderers, materials, shaders and meshes. Nothing is drawn: each
// holds the values set on it; a Mesh computes its normals for real, and a TrailRenderer records the
// points its object moves through and lets them fade after its time, as Unity's trail does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        internal Shader(string name) { this.name = name; }

        /// <summary>The shaders are built into a player; here each is a blank placeholder of that name.</summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || s == null) s_Shaders[name] = s = new Shader(name);
            return s;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            // The blank placeholder shader has Unity's usual main colour and texture.
            m_Props["_Color"] = Color.white;
            m_Props["_MainTex"] = null;
        }

        internal Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { object v; return m_Props.TryGetValue("_Color", out v) && v is Color ? (Color)v : new Color(0f, 0f, 0f, 0f); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { object v; return m_Props.TryGetValue("_MainTex", out v) ? v as Texture : null; }
            set { m_Props["_MainTex"] = value; }
        }

        public bool HasProperty(string name) { return name != null && m_Props.ContainsKey(name); }
        public void SetColor(string name, Color value) { m_Props[name] = value; }
        public void SetFloat(string name, float value) { m_Props[name] = value; }
        public void SetTexture(string name, Texture value) { m_Props[name] = value; }
    }

    public class Renderer : Component
    {
        // A renderer carries one material, as a prefab's would; missing art makes it a blank one.
        private Material[] m_Materials;
        private bool m_Instanced;

        public bool enabled { get; set; } = true;

        private Material[] Shared()
        {
            if (m_Materials == null) m_Materials = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
            return m_Materials;
        }

        public Material sharedMaterial
        {
            get { var a = Shared(); return a.Length > 0 ? a[0] : null; }
            set { var a = Shared(); if (a.Length == 0) m_Materials = new[] { value }; else a[0] = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])Shared().Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; }
        }

        // As in Unity, reading material(s) first gives this renderer its own copies of the shared ones.
        private void Instance()
        {
            if (m_Instanced) return;
            var a = Shared();
            for (int i = 0; i < a.Length; i++)
                if (a[i] != null) a[i] = new Material(a[i]) { name = a[i].name + " (Instance)" };
            m_Instanced = true;
        }

        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])Shared().Clone(); }
            set { sharedMaterials = value; m_Instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class ParticleSystemRenderer : Renderer { }

    public sealed class TrailRenderer : Renderer
    {
        private static readonly List<TrailRenderer> s_All = new List<TrailRenderer>();
        private readonly List<KeyValuePair<Vector3, float>> m_Points = new List<KeyValuePair<Vector3, float>>();
        private Vector3 m_Last;
        private bool m_HasLast;

        static TrailRenderer() { Player.AnimationStep += Step; }
        public TrailRenderer() { s_All.Add(this); }

        /// <summary>Seconds a point of the trail lasts.</summary>
        public float time { get; set; } = 5f;
        public float minVertexDistance { get; set; } = 0.1f;
        public bool emitting { get; set; } = true;
        public int positionCount { get { return m_Points.Count; } }

        // Once a frame: a point where the object has moved far enough, and the old points fade.
        private static void Step()
        {
            s_All.RemoveAll(t => ReferenceEquals(t, null) || !t);
            float now = Time.time;
            foreach (var t in s_All)
            {
                if (!t.enabled || t.gameObject == null || !t.gameObject.activeInHierarchy) continue;
                t.m_Points.RemoveAll(p => now - p.Value > t.time);
                if (!t.emitting) continue;
                Vector3 pos = t.transform.position;
                if (!t.m_HasLast || Vector3.Distance(t.m_Last, pos) >= t.minVertexDistance)
                {
                    t.m_Points.Add(new KeyValuePair<Vector3, float>(pos, now));
                    t.m_Last = pos; t.m_HasLast = true;
                }
            }
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private bool m_Instanced;

        // As in Unity, reading mesh gives this filter its own copy of the mesh it was given.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) { m_Mesh = new Mesh(); m_Instanced = true; }
                else if (!m_Instanced) { m_Mesh = m_Mesh.Copy(); m_Instanced = true; }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; }
        }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector2[] m_UV = new Vector2[0];
        private int[] m_Triangles = new int[0];

        public Mesh() { }

        internal Mesh Copy()
        {
            var m = new Mesh();
            m.name = name + " Instance";
            m.m_Vertices = (Vector3[])m_Vertices.Clone(); m.m_Normals = (Vector3[])m_Normals.Clone();
            m.m_UV = (Vector2[])m_UV.Clone(); m.m_Triangles = (int[])m_Triangles.Clone();
            return m;
        }

        // As in Unity, the arrays are copies: changing one that was read does not change the mesh.
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
        internal Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set
            {
                if (value != null)
                    foreach (int i in value)
                        if (i < 0 || i >= m_Vertices.Length) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
                m_Triangles = value != null ? (int[])value.Clone() : new int[0];
            }
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            for (int t = 0; t + 2 < m_Triangles.Length; t += 3)
            {
                int a = m_Triangles[t], b = m_Triangles[t + 1], c = m_Triangles[t + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face; n[b] += face; n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }
    }
}
