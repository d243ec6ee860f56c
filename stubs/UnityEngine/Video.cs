// Stands in for the Unity engine: UnityEngine.Video (VideoPlayer, VideoClip). No picture is decoded
// or shown; the player keeps its play state: Play plays its clip for the clip's length (on the
// game's clock) unless it loops, until Stop or Pause. Without a clip there is nothing to play, as in
// Unity, so it does not start. A clip of the project's art that is not here is blank: 0 seconds long.
using System;

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        internal VideoClip() { }
        public double length { get; internal set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        private bool m_Playing, m_Paused;
        private double m_StartedAt, m_PausedAt;

        public VideoClip clip { get; set; }
        public bool isLooping { get; set; }

        private double Length { get { return clip != null ? clip.length : 0.0; } }
        private double Elapsed { get { return m_Paused ? m_PausedAt : Time.time - m_StartedAt; } }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (isLooping || Elapsed < Length) return true;
                m_Playing = false;
                return false;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            if (m_Playing && m_Paused) { m_Paused = false; m_StartedAt = Time.time - m_PausedAt; return; }
            if (!isPlaying) { m_StartedAt = Time.time; m_Playing = true; m_Paused = false; }
        }

        public void Pause() { if (isPlaying) { m_PausedAt = Elapsed; m_Paused = true; } }
        public void Stop() { m_Playing = false; m_Paused = false; }
    }
}
