// Stands in for 2D Toolkit (tk2d): animation libraries, clips, and the sprite animators that play them by game time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    public bool triggerEvent;
    public string eventInfo = "";
    public int eventInt;
    public float eventFloat;
}

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

    public string name = "";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30;
    public int loopStart;
    public WrapMode wrapMode = WrapMode.Once;

    public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }

    /// <summary>
    /// The plainest clip for a name the library lacks: 30 fps, 6 frames (0.2 s), one animation
    /// event on frame 3. A name that reads as a repeating motion (walk, run, fly, move, swim,
    /// loop) loops; anything else plays once and completes.
    /// </summary>
    internal static tk2dSpriteAnimationClip Placeholder(string name)
    {
        tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = name ?? "" };
        clip.frames = new tk2dSpriteAnimationFrame[6];
        for (int i = 0; i < clip.frames.Length; i++) clip.frames[i] = new tk2dSpriteAnimationFrame();
        clip.frames[3].triggerEvent = true;
        string n = clip.name.ToLowerInvariant();
        foreach (string word in new[] { "walk", "run", "fly", "move", "swim", "loop" })
            if (n.Contains(word)) clip.wrapMode = WrapMode.Loop;
        return clip;
    }
}

/// <summary>A library of clips. A placeholder has none: an unknown name makes a placeholder clip and keeps it.</summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Length; i++)
            if (clips[i] != null && clips[i].name == name) return i;
        if (name == null) return -1;
        Array.Resize(ref clips, clips.Length + 1);
        clips[clips.Length - 1] = tk2dSpriteAnimationClip.Placeholder(name);
        return clips.Length - 1;
    }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        int id = GetClipIdByName(name);
        return id < 0 ? null : clips[id];
    }

    public tk2dSpriteAnimationClip GetClipById(int id)
    {
        return id >= 0 && id < clips.Length ? clips[id] : null;
    }
}

/// <summary>
/// Plays clips by game time in LateUpdate, as tk2d does: the clip advances fps frames a second;
/// entering a frame that triggers an event calls AnimationEventTriggered; a clip that does not
/// loop stops after frames/fps seconds and calls AnimationCompleted once.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>Starts the default clip in Start when nothing was played before (the game's prefabs rely on it).</summary>
    public bool playAutomatically = true;
    public int DefaultClipId;
    private tk2dSpriteAnimation library;

    // What plays, and the callbacks: not copied by Instantiate (Unity does not serialize them).
    // A copy gets the original's holder, sees that it is not its own, and starts afresh.
    private sealed class Runtime
    {
        internal readonly tk2dSpriteAnimator owner;
        internal Runtime(tk2dSpriteAnimator owner) { this.owner = owner; }
        internal Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> completed;
        internal Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> eventTriggered;
        internal Dictionary<string, tk2dSpriteAnimationClip> ownClips; // used while there is no library
        internal tk2dSpriteAnimationClip clip;
        internal double time;          // in frames from the start of the clip
        internal float fps;
        internal int previousFrame = -1;
        internal bool playing, paused;
    }

    [NonSerialized] private Runtime runtime;

    private Runtime R
    {
        get { if (runtime == null || runtime.owner != this) runtime = new Runtime(this); return runtime; }
    }

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted
    {
        get { return R.completed; }
        set { R.completed = value; }
    }

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered
    {
        get { return R.eventTriggered; }
        set { R.eventTriggered = value; }
    }

    public tk2dSpriteAnimation Library
    {
        get { return library; }
        set { library = value; }
    }

    public tk2dSpriteAnimationClip DefaultClip
    {
        get
        {
            if (library != null && library.clips.Length > 0) return library.GetClipById(DefaultClipId) ?? library.clips[0];
            return GetClipByName("default");
        }
    }

    public tk2dSpriteAnimationClip CurrentClip { get { return R.clip; } }
    public bool Playing { get { return R.playing; } }
    public bool Paused { get { return R.paused; } }
    public float ClipFps { get { return R.fps; } set { if (value > 0) R.fps = value; } }
    public float ClipTimeSeconds { get { return R.fps > 0 ? (float)(R.time / R.fps) : 0f; } }

    /// <summary>The frame shown: the last frame after a clip that plays once has completed.</summary>
    public int CurrentFrame
    {
        get { return R.clip == null ? 0 : FrameAt(R.clip, R.time); }
    }

    public bool IsPlaying(string name) { return R.playing && R.clip != null && R.clip.name == name; }
    public bool IsPlaying(tk2dSpriteAnimationClip clip) { return R.playing && R.clip == clip; }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        if (library != null) return library.GetClipByName(name);
        if (name == null) return null;
        Runtime r = R;
        if (r.ownClips == null) r.ownClips = new Dictionary<string, tk2dSpriteAnimationClip>();
        tk2dSpriteAnimationClip clip;
        if (!r.ownClips.TryGetValue(name, out clip)) r.ownClips[name] = clip = tk2dSpriteAnimationClip.Placeholder(name);
        return clip;
    }

    public int GetClipIdByName(string name) { return library != null ? library.GetClipIdByName(name) : -1; }

    public void Play() { Play(R.clip ?? DefaultClip); }
    public void Play(string name) { Play(GetClipByName(name)); }
    public void Play(tk2dSpriteAnimationClip clip) { Play(clip, 0f, clip != null ? clip.fps : 0f); }
    public void PlayFromFrame(int frame) { PlayFromFrame(R.clip ?? DefaultClip, frame); }
    public void PlayFromFrame(string name, int frame) { PlayFromFrame(GetClipByName(name), frame); }

    public void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
    {
        if (clip == null) return;
        Play(clip, clip.fps > 0 ? frame / clip.fps : 0f, clip.fps);
    }

    /// <summary>Starts the clip from its beginning (or clipStartTime seconds in), even if it is playing already.</summary>
    public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
    {
        if (clip == null)
        {
            Debug.LogWarning("tk2dSpriteAnimator.Play with a null clip on " + name);
            return;
        }
        Runtime r = R;
        r.clip = clip;
        r.fps = overrideFps > 0 ? overrideFps : clip.fps;
        r.time = clipStartTime * r.fps;
        r.previousFrame = (int)Math.Floor(r.time + 1e-6) - 1; // the start frame's event fires on the next update
        r.paused = false;
        r.playing = clip.wrapMode != tk2dSpriteAnimationClip.WrapMode.Single && clip.frames.Length > 0;
        ShowFrame(CurrentFrame);
    }

    /// <summary>Stops where it is; AnimationCompleted is not called.</summary>
    public void Stop() { R.playing = false; }

    public void StopAndResetFrame()
    {
        Runtime r = R;
        r.playing = false;
        r.time = 0;
        r.previousFrame = -1;
        ShowFrame(0);
    }

    public void Pause() { R.paused = true; }
    public void Resume() { R.paused = false; }

    public void Start()
    {
        if (playAutomatically && R.clip == null) Play(DefaultClip);
    }

    public void LateUpdate()
    {
        UpdateAnimation(DeltaTime);
    }

    protected virtual float DeltaTime { get { return Time.deltaTime; } }

    /// <summary>Advances the playing clip by deltaTime seconds.</summary>
    public void UpdateAnimation(float deltaTime)
    {
        Runtime r = R;
        if (!r.playing || r.paused || r.clip == null || deltaTime <= 0) return;
        tk2dSpriteAnimationClip clip = r.clip;
        int count = clip.frames.Length;
        r.time += deltaTime * r.fps;
        bool once = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once;

        // Frames entered since the last update, counted without wrapping, so an event is not
        // missed when a loop wraps within one update. A handler may start another clip: then stop.
        int target = once ? Math.Min(count - 1, (int)Math.Floor(r.time + 1e-6)) : (int)Math.Floor(r.time + 1e-6);
        for (int f = r.previousFrame + 1; f <= target; f++)
        {
            int shown = FrameAt(clip, f);
            r.previousFrame = f;
            if (clip.frames[shown] != null && clip.frames[shown].triggerEvent && r.eventTriggered != null)
            {
                r.eventTriggered(this, clip, shown);
                if (r.clip != clip || !r.playing || this == null) return;
            }
        }

        if (once && r.time >= count - 1e-6)
        {
            r.time = count;
            r.playing = false;
            ShowFrame(count - 1);
            if (r.completed != null) r.completed(this, clip);
            return;
        }
        ShowFrame(CurrentFrame);
    }

    /// <summary>The frame shown at a time counted in frames from the start of the clip.</summary>
    private static int FrameAt(tk2dSpriteAnimationClip clip, double time)
    {
        int count = clip.frames.Length;
        if (count == 0) return 0;
        int f = (int)Math.Floor(time + 1e-6);
        switch (clip.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.Loop:
            case tk2dSpriteAnimationClip.WrapMode.RandomLoop:
            case tk2dSpriteAnimationClip.WrapMode.RandomFrame:
                return f % count;
            case tk2dSpriteAnimationClip.WrapMode.LoopSection:
            {
                int start = Mathf.Clamp(clip.loopStart, 0, count - 1);
                return f < count ? f : start + (f - start) % (count - start);
            }
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
            {
                if (count == 1) return 0;
                int period = 2 * count - 2, p = f % period;
                return p < count ? p : period - p;
            }
            case tk2dSpriteAnimationClip.WrapMode.Single:
                return 0;
            default:
                return Math.Min(f, count - 1);
        }
    }

    /// <summary>A frame that names a collection sets the sprite on this object, as tk2d does.</summary>
    private void ShowFrame(int frame)
    {
        tk2dSpriteAnimationClip clip = R.clip;
        if (clip == null || frame < 0 || frame >= clip.frames.Length) return;
        tk2dSpriteAnimationFrame f = clip.frames[frame];
        if (f == null || f.spriteCollection == null) return;
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite != null) sprite.SetSprite(f.spriteCollection, f.spriteId);
    }
}

/// <summary>The UI's animator runs on unscaled time, so it plays while the game is paused.</summary>
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
    protected override float DeltaTime { get { return Time.unscaledDeltaTime; } }
}
