// Stands in for the Unity engine: the screen and the device (Screen, Handheld). A desktop player's
// window of 1280 x 720 that draws nothing: it keeps the resolution and the settings the game gives
// it; the whole window is the safe area.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        private static int s_Width = 1280, s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, s_Width, s_Height); } }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        /// <summary>Seconds before the screen dims; -1 never (SleepTimeout.NeverSleep), -2 the system's setting.</summary>
        public static int sleepTimeout { get; set; } = -2;

        public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            if (width <= 0 || height <= 0) return;
            s_Width = width; s_Height = height;
        }
    }

    public static class Handheld
    {
        // A desktop player has no motor to vibrate.
        public static void Vibrate() { }
    }
}
