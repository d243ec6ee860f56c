// Stands in for the Unity engine: ParticleSystem (with the main module the project sets). Nothing
// is emitted or drawn; the system keeps its settings and its play state: Play starts it and Stop
// stops it; one that is not looping stops by itself when its duration and its particles' lifetime
// are over (on the game's clock, Time.time). The effects of the project's art are not here: a
// blank system has Unity's default settings (looping, 5 s, lifetime 5 s) and stands stopped until
// something plays it.
using System;

namespace UnityEngine
{
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color colorMin;
            public Color colorMax;
            public MinMaxGradient(Color color) { colorMin = colorMax = color; }
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
        }

        /// <summary>A view over the system's settings: setting a member through a copy changes the system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
            public ParticleSystemScalingMode scalingMode { get { return m_System.m_ScalingMode; } set { m_System.m_ScalingMode = value; } }
        }

        internal float m_Duration = 5f;
        internal bool m_Loop = true;
        internal float m_StartLifetime = 5f;
        internal MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        internal ParticleSystemScalingMode m_ScalingMode = ParticleSystemScalingMode.Local;

        private bool m_Playing;
        private float m_StartedAt;

        public MainModule main { get { return new MainModule(this); } }

        public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }

        private bool Running
        {
            get
            {
                if (!m_Playing) return false;
                if (m_Loop || Time.time - m_StartedAt < m_Duration + m_StartLifetime) return true;
                m_Playing = false;
                return false;
            }
        }

        public bool isPlaying { get { return Running; } }

        /// <summary>The playback time within the system's duration (0 when stopped).</summary>
        public float time
        {
            get
            {
                if (!Running) return 0f;
                float t = Time.time - m_StartedAt;
                return m_Loop ? t % m_Duration : Math.Min(t, m_Duration);
            }
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var ps in Systems(withChildren))
                if (!ps.Running) { ps.m_StartedAt = Time.time; ps.m_Playing = true; }
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            foreach (var ps in Systems(withChildren)) ps.m_Playing = false;
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }
    }
}
