// Stands in for the Unity engine: sound (AudioSource, AudioClip). Nothing is heard; a source keeps
// its settings and its play state: Play starts the clip, which plays for its length (on the
// real-time clock, as Unity's audio does) unless it loops, until Stop. The project's sound
// files are not here, so a clip that stands for one is blank: 0 seconds long.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing, m_Paused;
        private double m_StartedAt;
        private float m_PausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        private static double Now { get { return Time.realtimeSinceStartup; } }

        private float Position
        {
            get
            {
                if (m_Paused) return m_PausedAt;
                float t = (float)(Now - m_StartedAt);
                return t < 0f ? 0f : t;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (loop || (float)(Now - m_StartedAt) < (clip != null ? clip.length : 0f) || Now < m_StartedAt) return true;
                m_Playing = false;
                return false;
            }
        }

        public float time
        {
            get
            {
                if (!m_Playing) return 0f;
                float len = clip != null ? clip.length : 0f;
                float t = Position;
                return len > 0f ? (loop ? t % len : Math.Min(t, len)) : 0f;
            }
            set { m_StartedAt = Now - value; m_PausedAt = value; }
        }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            m_Playing = true; m_Paused = false;
            m_StartedAt = Now + delay;
        }

        // A one-shot plays beside the source's own clip and does not change its state.
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { if (isPlaying) { m_PausedAt = Position; m_Paused = true; } }
        public void UnPause() { if (m_Playing && m_Paused) { m_Paused = false; m_StartedAt = Now - m_PausedAt; } }
    }
}
