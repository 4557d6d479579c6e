// Stand-in for the Unity engine (not the real engine): legacy Animation; a played clip runs for a fixed short
// time and ends (clips are not read and their events do not fire).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public const float DefaultLength = 0.5f;
        /// <summary>
        /// A clip lasts half a second unless set, since no clip data is read. In Unity the length
        /// comes from the clip's keyframes.
        /// </summary>
        public float length { get; set; } = DefaultLength;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    [System.Serializable]   // so that Instantiate gives the copy its own states
    public class AnimationState
    {
        internal double startTime;
        internal bool playing;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get => isPlaying; set { if (value && !playing) Begin(); else if (!value) playing = false; } }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;
        public float time
        {
            get => isPlaying ? (float)(Engine.time - startTime) * speed : 0f;
            set { if (speed != 0f) startTime = Engine.time - value / speed; }
        }
        public float normalizedTime { get => length > 0 ? time / length : 1f; set => time = value * length; }
        internal void Begin() { playing = true; startTime = Engine.time; }
        // Plays until its length has passed; looping or stopped-by-speed clips play on.
        internal bool isPlaying
        {
            get
            {
                if (!playing) return false;
                if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
                if (speed == 0f) return true;
                if ((Engine.time - startTime) * System.Math.Abs(speed) >= length - 1e-6) playing = false;
                return playing;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        // A state for any name: the object's clips are not known to the stand-in.
        public AnimationState this[string name] => State(name);
        AnimationState State(string name)
        {
            foreach (var s in states) if (s.name == name) return s;
            // A name this Animation has never seen gets a fresh half-second clip and state here,
            // where Unity's indexer gives null for an unknown name.
            var c = name == clip?.name ? clip : new AnimationClip { name = name };
            var st = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
            states.Add(st);
            return st;
        }
        string DefaultName => clip != null ? clip.name : states.Count > 0 ? states[0].name : "Default";

        public bool Play() => Play(DefaultName);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, PlayMode mode)
        {
            // Every state stops whatever the mode, and the call returns true even for a name with
            // no clip. Unity stops only the same layer under StopSameLayer, and returns false when
            // the animation cannot be played.
            foreach (var s in states) s.playing = false;
            State(animation).Begin();
            return true;
        }
        public void Stop() { foreach (var s in states) s.playing = false; }
        public void Stop(string name) => State(name).playing = false;
        public void Rewind() { foreach (var s in states) s.startTime = Engine.time; }
        public bool isPlaying => states.Exists(s => s.isPlaying);
        public bool IsPlaying(string name) => states.Exists(s => s.name == name && s.isPlaying);
        public void AddClip(AnimationClip c, string newName) { var s = State(newName); s.clip = c; }
        internal void AddBlankClips(int n)
        {
            for (int i = 0; i < n; i++) State("clip" + i);
            clip = states[0].clip;
        }
        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
    }
}
