// Stand-in for the Unity engine: audio, animation and particles. Nothing plays; each keeps its state.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public int priority { get; set; } = 128;
        /// <summary>
        /// Nothing plays in this stub: Play only records whether a clip is set, while Unity starts
        /// playback.
        /// </summary>
        public void Play() { m_playing = clip != null; }
        public void Stop() { m_playing = false; }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public sealed class AnimationClip : Object
    {
        internal float length;
    }

    public sealed class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
        public bool enabled { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get; set; }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        public float speed { get; set; } = 1f;
        public string name { get; set; }
        public WrapMode wrapMode { get; set; }
        internal AnimationClip clip { get; private set; }
    }

    /// <summary>Legacy animation: states by name (made on first use); Play marks a state playing. Nothing moves.</summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new, clip-less state added here, which isPlaying and
                // IsPlaying then see; Unity's indexer returns null for a name it has no state for.
                foreach (AnimationState s in m_states) if (s.name == name) return s;
                AnimationState n = new AnimationState(name, null);
                m_states.Add(n);
                return n;
            }
        }

        public bool isPlaying
        {
            get { foreach (AnimationState s in m_states) if (s.enabled) return true; return false; }
        }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState s in m_states) if (s.name == name) return s.enabled;
            return false;
        }

        public bool Play(string animation)
        {
            foreach (AnimationState s in m_states) s.enabled = false;
            AnimationState st = this[animation];
            st.enabled = true;
            st.time = 0f;
            return true;
        }

        /// <summary>
        /// fadeLength is ignored and the switch is instant, whereas Unity blends the two animations
        /// over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { foreach (AnimationState s in m_states) if (s.name == name) { s.enabled = false; s.time = 0f; } }

        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
    }

    public sealed class ParticleSystem : Component
    {
        public bool loop { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public float startLifetime { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public bool IsAlive() { return loop; }   // nothing is emitted here: alive only while looping
    }
}
