// Stand-in for part of the Unity engine: Animation, AudioSource and ParticleSystem components
// with no clips or sound to play. They keep their settings and report nothing playing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip == null ? 0f : clip.length; } }
        public int layer { get; set; }
    }

    // Holds the states of the clips added to it; with no animation data nothing ever plays,
    // so Play/CrossFade of a clip name it does not hold change nothing (as in Unity).
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip m_clip;
        [SerializeField] bool m_playAutomatically = true;
        [SerializeField] WrapMode m_wrapMode;
        readonly List<AnimationState> m_states = new List<AnimationState>();

        public AnimationClip clip { get { return m_clip; } set { m_clip = value; } }
        public bool playAutomatically { get { return m_playAutomatically; } set { m_playAutomatically = value; } }
        public WrapMode wrapMode { get { return m_wrapMode; } set { m_wrapMode = value; } }
        /// <summary>
        /// isPlaying is always false here. In Unity it is true while a clip is playing.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public bool animatePhysics { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_states) if (s.name == name) return s;
                return null;
            }
        }

        public int GetClipCount() { return m_states.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            m_states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip == null ? WrapMode.Default : clip.wrapMode });
        }

        public void RemoveClip(string clipName) { m_states.RemoveAll(s => s.name == clipName); }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        /// <summary>
        /// Every Play overload returns false here. Unity returns true when it starts a clip it
        /// holds.
        /// </summary>
        public bool Play() { return false; }
        public bool Play(string animation) { return false; }
        public bool Play(PlayMode mode) { return false; }
        public bool Play(string animation, PlayMode mode) { return false; }
        public void CrossFade(string animation) { }
        public void CrossFade(string animation, float fadeLength) { }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { }
        public void Blend(string animation) { }
        public void Blend(string animation, float targetWeight, float fadeLength) { }
        /// <summary>
        /// The queued calls give null here. Unity returns the state of the queued copy of the clip.
        /// </summary>
        public AnimationState PlayQueued(string animation) { return null; }
        public AnimationState CrossFadeQueued(string animation) { return null; }
        public void Stop() { }
        public void Stop(string name) { }
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Sample() { }
        public bool IsPlaying(string name) { return false; }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states).GetEnumerator(); }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
        /// <summary>
        /// isReadyToPlay is always true here, and the clip holds no sample data.
        /// </summary>
        public bool isReadyToPlay { get { return true; } }
    }

    // No sound device: settings are kept, nothing is heard, nothing is ever playing.
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_clip;
        [SerializeField] float m_volume = 1f;
        [SerializeField] float m_pitch = 1f;
        [SerializeField] bool m_loop;
        [SerializeField] bool m_mute;
        [SerializeField] bool m_playOnAwake = true;

        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_pitch; } set { m_pitch = value; } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public bool mute { get { return m_mute; } set { m_mute = value; } }
        public bool playOnAwake { get { return m_playOnAwake; } set { m_playOnAwake = value; } }
        /// <summary>
        /// isPlaying stays false even after Play, and PlayOneShot and PlayClipAtPoint make no
        /// sound. In Unity these play the clip.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public float time { get; set; }

        public void Play() { }
        public void Play(ulong delay) { }
        public void Stop() { }
        public void Pause() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // No particles are made; the system remembers whether it was told to play.
    public class ParticleSystem : Component
    {
        [SerializeField] bool m_loop = true;
        [SerializeField] bool m_playOnAwake = true;
        [SerializeField] float m_duration = 5f;
        [SerializeField] float m_startDelay;
        [SerializeField] float m_playbackSpeed = 1f;
        [SerializeField] bool m_enableEmission = true;
        bool m_playing;
        bool m_paused;

        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public bool playOnAwake { get { return m_playOnAwake; } set { m_playOnAwake = value; } }
        public float duration { get { return m_duration; } }
        public float startDelay { get { return m_startDelay; } set { m_startDelay = value; } }
        public float playbackSpeed { get { return m_playbackSpeed; } set { m_playbackSpeed = value; } }
        public bool enableEmission { get { return m_enableEmission; } set { m_enableEmission = value; } }
        public bool isPlaying { get { return m_playing && !m_paused; } }
        public bool isPaused { get { return m_paused; } }
        public bool isStopped { get { return !m_playing; } }
        /// <summary>
        /// No particles are ever made, so particleCount is always 0 and IsAlive is false even while
        /// isPlaying is true. Unity counts the particles and reports a playing system as alive.
        /// </summary>
        public int particleCount { get { return 0; } }
        public float time { get; set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_playing = true; m_paused = false; ForChildren(withChildren, p => p.Play(false)); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_playing = false; m_paused = false; ForChildren(withChildren, p => p.Stop(false)); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { if (m_playing) m_paused = true; ForChildren(withChildren, p => p.Pause(false)); }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public void Simulate(float t) { }
        public bool IsAlive() { return false; }
        public bool IsAlive(bool withChildren) { return false; }

        void ForChildren(bool withChildren, Action<ParticleSystem> a)
        {
            if (!withChildren || gameObject == null) return;
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                if (p != this) a(p);
        }
    }
}
