// Stands in for the Unity engine: the immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin,
// TextEditor, GUIUtility) and fonts (Font, CharacterInfo). Nothing is drawn and no GUI event
// reaches a control here, so no button is ever clicked and a text field gives back the text it
// shows. The copy buffer is the player's own (a headless player has no system clipboard): what
// TextEditor.Copy puts there, Paste gives back. A font of the project's art is not here: a blank one
// holds no glyphs.
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public int advance { get; set; }
    }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public CharacterInfo[] characterInfo { get; set; } = new CharacterInfo[0];

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            foreach (var ci in characterInfo)
                if (ci.index == ch && (size == 0 || ci.size == 0 || ci.size == size)) { info = ci; return true; }
            info = new CharacterInfo();
            return false;
        }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; alignment = other.alignment;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }

        public string name { get; set; } = "";
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        // As in Unity, a style may be named by a string: the current skin's style of that name.
        public static implicit operator GUIStyle(string str)
        {
            GUISkin s = GUI.skin;
            foreach (var st in new[] { s.box, s.label })
                if (string.Equals(st.name, str, StringComparison.OrdinalIgnoreCase)) return st;
            Debug.LogError("Unable to find style '" + str + "' in skin '" + s.name + "' Layout");
            return new GUIStyle { name = str };
        }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        private static GUISkin s_Skin;
        public static GUISkin skin { get { if (s_Skin == null) s_Skin = ScriptableObject.CreateInstance<GUISkin>(); return s_Skin; } }
        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text, GUIStyle style) { }
        public static string TextField(Rect position, string text) { return text; }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string m_Kind;
        internal readonly float m_Value;
        internal GUILayoutOption(string kind, float value) { m_Kind = kind; m_Value = value; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>The text editing behind a GUI text field: its text, cursor and selection.</summary>
    public class TextEditor
    {
        private string m_Text = "";
        private int m_Cursor, m_Select;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; m_Cursor = m_Select = Mathf.Min(m_Cursor, m_Text.Length); }
        }

        public void OnFocus() { SelectAll(); }
        public void SelectAll() { m_Cursor = 0; m_Select = m_Text.Length; }

        // Copies the selection; with nothing selected nothing is copied.
        public void Copy()
        {
            if (m_Cursor == m_Select) return;
            int from = Mathf.Min(m_Cursor, m_Select);
            GUIUtility.systemCopyBuffer = m_Text.Substring(from, Mathf.Abs(m_Cursor - m_Select));
        }

        // Replaces the selection (or inserts at the cursor) with the copy buffer.
        public bool Paste()
        {
            string s = GUIUtility.systemCopyBuffer;
            if (string.IsNullOrEmpty(s)) return false;
            int from = Mathf.Min(m_Cursor, m_Select);
            m_Text = m_Text.Remove(from, Mathf.Abs(m_Cursor - m_Select)).Insert(from, s);
            m_Cursor = m_Select = from + s.Length;
            return true;
        }
    }
}
