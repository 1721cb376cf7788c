// Stands in for Unity's legacy Animation and for audio: a non-looping clip completes after its length
// (or on the next frame where it has none); nothing is drawn or heard. A played state's time runs with
// the frames from Play until Stop rewinds it (a clip's end rewinds nothing here), and an Animation that
// plays automatically plays its default clip when its object is activated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal float startedAt = -1f;
        float timeAtStart;

        public string name { get; internal set; }
        public float time
        {
            get => startedAt < 0f ? timeAtStart : timeAtStart + (Time.time - startedAt) * speed;
            set { timeAtStart = value; if (startedAt >= 0f) startedAt = Time.time; }
        }
        public float speed { get; set; } = 1f;
        public float length { get; internal set; }
        public AnimationClip clip { get; internal set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;
        float endAt = -1f;
        bool looping;

        // A scene's animation holds its default clip; missing art is a blank one.
        public AnimationClip clip { get; set; } = new AnimationClip();
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s))
                    states[name] = s = new AnimationState { name = name, clip = clip, length = clip != null ? clip.length : 0f };
                return s;
            }
        }

        public bool isPlaying => endAt >= 0f && (looping || Time.time < endAt);

        public bool IsPlaying(string name) => isPlaying;

        public bool Play() => Play(clip != null ? clip.name : "");

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            Stop();
            (playing = state).startedAt = Time.time;
            looping = (state.clip != null && state.clip.wrapMode == WrapMode.Loop) || wrapMode == WrapMode.Loop;
            endAt = Time.time + System.Math.Max(state.length / (state.speed == 0f ? 1f : System.Math.Abs(state.speed)), Time.FrameSeconds);
            return true;
        }

        public bool Play(PlayMode mode) => Play();

        public bool Play(string animation, PlayMode mode) => Play(animation);

        // Stopping rewinds the state, as Unity's does.
        public void Stop()
        {
            endAt = -1f;
            if (playing == null) return;
            playing.startedAt = -1f;
            playing.time = 0f;
            playing = null;
        }

        public void Stop(string name) => Stop();

        public void Rewind() { }

        public void Sample() { }
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float endAt = -1f;
        float pausedLeft = -1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }

        public bool isPlaying => endAt >= 0f && (loop || Time.time < endAt);

        public void Play() => endAt = Time.time + System.Math.Max(clip != null ? clip.length : 0f, Time.FrameSeconds);

        public void PlayOneShot(AudioClip oneShot) { }

        public void Stop() => endAt = pausedLeft = -1f;

        public void Pause()
        {
            if (!isPlaying) return;
            pausedLeft = endAt - Time.time;
            endAt = -1f;
        }

        public void UnPause()
        {
            if (pausedLeft < 0f) return;
            endAt = Time.time + pausedLeft;
            pausedLeft = -1f;
        }
    }
}
