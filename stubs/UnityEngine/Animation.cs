// Stands in for the Unity engine: legacy Animation (Animation, AnimationState, AnimationClip,
// AnimationEvent) and Mecanim (Animator, AnimatorStateInfo, AnimatorClipInfo,
// StateMachineBehaviour). Nothing is posed or drawn. An Animation's
// states run on the engine's frames: their time advances by Time.deltaTime * speed, a clip that
// is not looping stops at its end, queued clips follow, and the clips' AnimationEvents are sent to
// the object's scripts as Unity sends them. The clips of the project's art are not here: a clip
// asked for by name that nothing added stands as a blank clip of that name, 0 seconds long.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public sealed class AnimationEvent
    {
        public AnimationEvent() { }
        public float time { get; set; }
        public string functionName { get; set; } = "";
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip() { }

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public bool isLooping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); SortEvents(); }
        }
        public void AddEvent(AnimationEvent evt) { if (evt != null) { m_Events.Add(evt); SortEvents(); } }
        private void SortEvents() { m_Events.Sort((a, b) => a.time.CompareTo(b.time)); }
        internal List<AnimationEvent> eventList { get { return m_Events; } }
    }

    public sealed class AnimationState
    {
        internal readonly Animation m_Owner;
        internal float m_Time;
        internal bool m_Fresh; // started since the last frame: its events at the start time are still due

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_Owner = owner; this.clip = clip; this.name = name; speed = 1f; weight = 0f;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        internal float weight;
        public float speed { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
        public float normalizedTime { get { return length > 0f ? m_Time / length : 0f; } set { m_Time = value * length; } }

        internal WrapMode EffectiveWrap { get { return wrapMode != WrapMode.Default ? wrapMode : (clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : m_Owner.wrapMode); } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private readonly List<AnimationState> m_Queue = new List<AnimationState>();
        private static readonly List<Animation> s_Playing = new List<Animation>();
        private static readonly List<Animation> s_Waiting = new List<Animation>(); // not yet played on their own
        private bool m_AutoPlayed;

        static Animation() { Player.AnimationStep += Tick; }
        public Animation() { s_Waiting.Add(this); }

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        // Unity plays the default clip by itself once the object is active (on by default). Here that start comes
        // when the animation is first asked whether it plays, or at the engine's animation pass, whichever is first.
        public bool playAutomatically { get; set; } = true;

        public bool isPlaying
        {
            get { AutoPlay(); foreach (var s in m_States) if (s.enabled) return true; return false; }
        }

        private void AutoPlay()
        {
            if (m_AutoPlayed || !playAutomatically || clip == null || !isActiveAndEnabled || gameObject.m_IsAsset) return;
            m_AutoPlayed = true;
            Play();
        }

        public AnimationState this[string name] { get { return State(name); } }

        // A state for every clip asked for by name: the missing art stands as a blank clip.
        private AnimationState State(string name)
        {
            if (name == null) return null;
            foreach (var s in m_States) if (s.name == name) return s;
            AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            var st = new AnimationState(this, c, name);
            m_States.Add(st);
            return st;
        }

        public AnimationClip GetClip(string name) { var s = State(name); return s != null ? s.clip : null; }
        public int GetClipCount() { return m_States.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(this, clip, newName));
        }


        public bool IsPlaying(string name)
        {
            AutoPlay();
            foreach (var s in m_States) if (s.name == name && s.enabled) return true;
            return false;
        }

        public bool Play() { return clip != null && Play(clip.name); }

        // Plays the clip and stops the others (all clips here are on one layer).
        public bool Play(string animation)
        {
            AnimationState st = State(animation);
            if (st == null) return false;
            foreach (var s in m_States) if (s != st) Stop(s);
            m_Queue.Clear();
            Start(st);
            return true;
        }

        // Cross-fading blends the weights over fadeLength; with nothing posed the clip simply plays.
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        // Plays the clip once the others have finished (Unity's QueueMode.CompleteOthers).
        public AnimationState PlayQueued(string animation)
        {
            AnimationState st = State(animation);
            if (st == null) return null;
            if (!isPlaying) { foreach (var s in m_States) if (s != st) Stop(s); Start(st); }
            else m_Queue.Add(st);
            return st;
        }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }

        public void Stop() { foreach (var s in m_States) Stop(s); m_Queue.Clear(); }
        public void Stop(string name) { foreach (var s in m_States) if (s.name == name) Stop(s); }

        // Poses the object at the states' current times: nothing to pose here.
        public void Sample() { }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States).GetEnumerator(); }

        private static void Stop(AnimationState s) { s.enabled = false; s.weight = 0f; s.m_Time = 0f; }

        private void Start(AnimationState st)
        {
            // A state playing backwards from 0 starts at its end.
            if (st.speed < 0f && st.m_Time <= 0f) st.m_Time = st.length;
            m_AutoPlayed = true;
            st.enabled = true;
            st.weight = 1f;
            st.m_Fresh = true;
            if (!s_Playing.Contains(this)) s_Playing.Add(this);
        }

        // The engine's animation pass, once a frame.
        private static void Tick()
        {
            foreach (var a in s_Waiting.ToArray())
            {
                if (a == null || a.m_AutoPlayed || a.m_GameObject != null && a.m_GameObject.m_IsAsset) { s_Waiting.Remove(a); continue; }
                a.AutoPlay();
            }
            foreach (var a in s_Playing.ToArray())
            {
                if (a == null) { s_Playing.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
                a.Advance(Time.deltaTime);
                if (!a.isPlaying) s_Playing.Remove(a);
            }
        }

        private void Advance(float dt)
        {
            foreach (var s in m_States.ToArray())
            {
                if (!s.enabled) continue;
                float len = s.length, from = s.m_Time;
                float to = s.m_Fresh ? from : from + dt * s.speed;
                bool fresh = s.m_Fresh;
                s.m_Fresh = false;
                WrapMode wrap = s.EffectiveWrap;
                bool looping = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
                bool ended = s.speed >= 0f ? to >= len : to <= 0f;
                if (fresh && len > 0f) ended = false;
                if (looping && len > 0f)
                {
                    Fire(s, from, to, fresh);
                    s.m_Time = to;
                    if (s.speed >= 0f) while (s.m_Time >= len) { s.m_Time -= len; Fire(s, -1f, s.m_Time, true); }
                    else while (s.m_Time < 0f) s.m_Time += len;
                    continue;
                }
                if (!ended) { Fire(s, from, to, fresh); s.m_Time = to; continue; }
                float end = s.speed >= 0f ? len : 0f;
                Fire(s, from, end, fresh);
                if (!this || !s.enabled) continue;
                if (wrap == WrapMode.ClampForever) { s.m_Time = end; continue; }
                Stop(s);
                if (m_Queue.Count > 0 && !isPlaying)
                {
                    AnimationState next = m_Queue[0];
                    m_Queue.RemoveAt(0);
                    Start(next);
                }
            }
        }

        // Sends the clip's events whose time lies in (from, to] (or [from, to] on the first frame).
        private void Fire(AnimationState s, float from, float to, bool inclusive)
        {
            if (s.clip == null || s.clip.eventList.Count == 0) return;
            float lo = Math.Min(from, to), hi = Math.Max(from, to);
            foreach (var e in s.clip.eventList.ToArray())
            {
                if (e.time < lo || e.time > hi) continue;
                if (e.time == from && !inclusive) continue;
                SendEvent(gameObject, e);
            }
        }

        internal static void SendEvent(GameObject go, AnimationEvent e)
        {
            bool received = false;
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb == null) continue;
                MethodInfo m = Player.FindMethod(mb.GetType(), e.functionName, 1) ?? Player.FindMethod(mb.GetType(), e.functionName, 0);
                if (m == null) continue;
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    // The parameter the method takes decides which of the event's values it gets.
                    Type pt = ps[0].ParameterType;
                    object arg = null;
                    if (pt == typeof(string)) arg = e.stringParameter;
                    else if (pt == typeof(float)) arg = e.floatParameter;
                    else if (pt == typeof(int)) arg = e.intParameter;
                    else if (pt.IsEnum) arg = Enum.ToObject(pt, e.intParameter);
                    else if (pt == typeof(AnimationEvent)) arg = e;
                    args = new[] { arg };
                }
                Player.Call(mb, m, args);
                received = true;
            }
            if (!received) Debug.LogError("'" + go.name + "' AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
        }
    }

    public struct AnimatorStateInfo
    {
        internal float m_Length, m_NormalizedTime;
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        public AnimationClip clip { get { return m_Clip; } }
    }

    /// <summary>
    /// A Mecanim animator. Its AnimatorController (states, transitions, clips) is art that is not
    /// here, so, as a Unity Animator with no controller, it plays nothing: it is not initialized,
    /// reports no current clip and a blank state, and keeps the triggers set on it.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private readonly HashSet<int> m_Triggers = new HashSet<int>();

        public bool isInitialized { get { return false; } }

        public static int StringToHash(string name)
        {
            // Unity hashes state and parameter names with CRC-32.
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return (int)(crc ^ 0xFFFFFFFFu);
        }

        public void Play(string stateName) { Play(StringToHash(stateName)); }
        public void Play(int stateNameHash) { Debug.LogWarning("Animator is not playing an AnimatorController"); }

        public void SetTrigger(string name) { m_Triggers.Add(StringToHash(name)); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
    }

    /// <summary>A script on an Animator state; an Animator with no controller enters no state, so none is called.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
