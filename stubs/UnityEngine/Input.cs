// Stands in for the Unity engine: input (Input, Touch, KeyCode, TouchScreenKeyboard). The player
// runs without a keyboard, mouse or touch screen attached: nothing is pressed or touched, the
// pointer rests at the corner (0, 0), and no on-screen keyboard exists, so one opened closes at
// once, cancelled, with no text. Only a key the host or a test lets go of (Player.ReleaseKey, such as
// the back key Escape) is reported, by GetKeyUp in the next frame.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, BackQuote = 96,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            // As Unity does for a touch that is not there.
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { KeyName(name); return false; }
        public static bool GetKeyUp(KeyCode key) { return key == s_Released && Time.frameCount == s_ReleasedFrame; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static void ResetInputAxes() { }

        // The one key the host or a test lets go of (Player.ReleaseKey): GetKeyUp answers true for it during the next frame.
        private static KeyCode s_Released;
        private static int s_ReleasedFrame = -1;
        internal static void Release(KeyCode key) { s_Released = key; s_ReleasedFrame = Time.frameCount + 1; }
        internal static void ResetAll() { s_ReleasedFrame = -1; }

        // Unity names keys as "a", "1", "space", "backspace"...; an empty name is an error.
        private static void KeyName(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

    public sealed class TouchScreenKeyboard
    {
        public enum Status { Visible = 0, Done = 1, Canceled = 2, LostFocus = 3 }

        private TouchScreenKeyboard(string text) { this.text = text; }

        public string text { get; set; }
        public Status status { get { return Status.Canceled; } }
        public bool done { get { return true; } }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return new TouchScreenKeyboard(text);
        }
    }
}
