// Stands in for DOTween (Demigiant): Tween, Tweener and Sequence, a small time-based tween engine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A tween runs on its own clock: an optional delay, then `loops` passes of `duration`
    /// seconds (-1 loops = forever). Values are set from the position on that clock, so Goto,
    /// Restart and Yoyo all come down to one GotoTime.
    /// </summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        public object id;
        public object target;

        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = DOTween.defaultLoopType;
        internal Ease easeType = DOTween.defaultEaseType;
        internal float overshoot = DOTween.defaultEaseOvershootOrAmplitude;
        internal bool isRelative, isSpeedBased, isIndependentUpdate;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal TweenCallback onStart, onPlay, onUpdate, onStepComplete, onComplete, onKill;
        internal TweenCallback<int> onWaypointChange;

        internal bool active = true, isPlaying = true, started, isComplete, playFired;
        internal float delayElapsed, elapsed, duration;
        internal int stepsDone;
        internal Sequence owner;   // set when nested in a sequence
        internal float seqStart;   // start time on the owner's timeline

        protected Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.Register(this);
        }

        /// <summary>Small slack for sums of frame times, e.g. 60 * (1/60f) falls just short of 1.</summary>
        internal const float Slack = 1e-5f;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);

        internal bool TargetGone => target is Component c ? c == null || c.gameObject == null
            : target is UnityEngine.Object o && o == null;

        internal bool Matches(object targetOrId) =>
            targetOrId != null && (ReferenceEquals(target, targetOrId) || Equals(id, targetOrId));

        /// <summary>Captures start values (after the delay) and fires OnStart.</summary>
        internal void Startup()
        {
            if (started) return;
            started = true;
            OnStartup();
            Fire(onStart);
        }

        protected virtual void OnStartup() { }

        /// <summary>Sets the target for a point on one loop: local time and loop index.</summary>
        internal abstract void ApplyAt(float localTime, int loop, bool backwards, bool fire);

        internal virtual void ResetState() { }

        internal void Fire(TweenCallback cb)
        {
            if (cb != null && active) cb();
        }

        /// <summary>Top-level frame step by already scaled-by-globals dt.</summary>
        internal void Advance(float dt)
        {
            // Time here only runs forward: there is no playing a tween backwards as the real
            // library offers, and backwards in ApplyAt means only the return leg of a Yoyo loop.
            if (!active || !isPlaying || isComplete) return;
            dt *= timeScale;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - Slack) return;
                dt = Math.Max(0f, delayElapsed - delay);
                delayElapsed = delay;
            }
            if (!started) { Startup(); if (!active) return; }
            if (!playFired) { playFired = true; Fire(onPlay); if (!active) return; }
            GotoTime(elapsed + dt, true);
        }

        /// <summary>Moves to time t (without delay) on the full clock, firing callbacks if asked.</summary>
        internal void GotoTime(float t, bool fire)
        {
            float full = FullDuration;
            bool end = t >= full - Slack;
            if (end) t = full;
            if (t < 0) t = 0;
            elapsed = t;
            int loop; float pos;
            if (end) { loop = Math.Max(loops, 1) - 1; pos = duration; }
            else if (duration <= 0) { loop = 0; pos = 0; }
            else
            {
                loop = (int)((t + Slack) / duration);
                pos = Math.Max(0f, t - loop * duration);
            }
            bool back = loopType == LoopType.Yoyo && (loop & 1) == 1;
            ApplyAt(back ? duration - pos : pos, loop, back, fire);
            if (!active) return;
            int steps = end ? Math.Max(loops, 1) : loop;
            if (fire)
            {
                Fire(onUpdate);
                while (stepsDone < steps && active) { stepsDone++; Fire(onStepComplete); }
            }
            stepsDone = steps;
            if (!active) return;
            if (end && !isComplete)
            {
                isComplete = true;
                if (fire) Fire(onComplete);
                if (owner == null && autoKill && active) DoKill(false);
            }
            else if (!end) isComplete = false;
        }

        internal void DoComplete()
        {
            if (!active || loops < 0) return;
            delayElapsed = delay;
            if (!started) Startup();
            if (active && !isComplete) GotoTime(FullDuration, true);
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete) DoComplete();
            if (!active) return;
            active = false;
            isPlaying = false;
            if (this is Sequence s) foreach (var c in s.children) c.active = false;
            if (onKill != null) onKill();
        }

        internal void DoRestart(bool includeDelay)
        {
            if (!active) return;
            delayElapsed = includeDelay ? 0 : delay;
            isComplete = false;
            isPlaying = true;
            playFired = false;
            stepsDone = 0;
            if (started) GotoTime(0, false);
            ResetState();
            elapsed = 0;
        }
    }

    /// <summary>A tween of one value (or path) from its start to its end.</summary>
    public class Tweener : Tween
    {
        internal Action startup;         // captures start values
        internal Func<float> measure;    // distance covered, for speed-based tweens
        internal Action<float> apply;    // sets the value for an eased fraction (+ incremental loops)
        internal PathData path;

        internal Tweener(object target, float duration) : base(target, duration) { }

        protected override void OnStartup()
        {
            startup?.Invoke();
            if (path != null) path.Build();
            if (isSpeedBased)
            {
                float speed = duration;
                float dist = path != null ? path.length : (measure != null ? measure() : 0f);
                duration = speed > 0 ? dist / speed : 0f;
            }
        }

        internal override void ApplyAt(float localTime, int loop, bool backwards, bool fire)
        {
            float frac = duration > 0 ? localTime / duration : 1f;
            float f = Eases.Evaluate(easeType, frac, overshoot);
            if (loopType == LoopType.Incremental) f += loop;
            if (path != null) path.Apply(this, f, fire);
            else apply?.Invoke(f);
        }

        internal override void ResetState()
        {
            if (path != null) path.lastWp = -1;
        }
    }

    /// <summary>Runs nested tweens and callbacks on its own timeline.</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        float lastAppendStart;
        float lastLocal = -1f;
        int lastLoop;

        internal Sequence() : base(null, 0f) { easeType = Ease.Linear; }

        static float Span(Tween t) => t.delay + t.FullDuration;

        internal void Add(Tween t, float at)
        {
            if (t == null || t == this) return;
            t.owner = this;
            t.seqStart = at;
            t.isPlaying = true;
            children.Add(t);
            duration = Math.Max(duration, at + Span(t));
        }

        internal void AddCallback(float at, TweenCallback cb)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(at, cb));
            duration = Math.Max(duration, at);
        }

        internal void Append(Tween t) { lastAppendStart = duration; Add(t, duration); }
        internal void Join(Tween t) { Add(t, lastAppendStart); }
        internal void Insert(float at, Tween t) { Add(t, at); }

        internal void Prepend(float by)
        {
            foreach (var c in children) c.seqStart += by;
            for (int i = 0; i < callbacks.Count; i++)
                callbacks[i] = new KeyValuePair<float, TweenCallback>(callbacks[i].Key + by, callbacks[i].Value);
            duration += by;
            lastAppendStart = 0;
        }

        internal void AppendInterval(float interval) { lastAppendStart = duration; duration += interval; }

        /// <summary>
        /// The sequence's own ease is never applied, since children get the raw local time, whereas
        /// the real library eases a sequence's timeline too.
        /// </summary>
        internal override void ApplyAt(float localTime, int loop, bool backwards, bool fire)
        {
            if (loop != lastLoop && loopType != LoopType.Yoyo)
            {
                // New pass of a restarting loop: put everything back at its start first.
                for (int i = children.Count - 1; i >= 0; i--) ApplyChild(children[i], 0f, false);
                lastLocal = -1f;
            }
            lastLoop = loop;
            bool forward = localTime >= lastLocal;
            if (forward)
                for (int i = 0; i < children.Count && active; i++) ApplyChild(children[i], localTime, fire);
            else
                for (int i = children.Count - 1; i >= 0 && active; i--) ApplyChild(children[i], localTime, fire);
            if (forward && fire)
                foreach (var cb in callbacks.ToArray())
                    if (cb.Key > lastLocal && cb.Key <= localTime + Slack) Fire(cb.Value);
            lastLocal = localTime;
        }

        void ApplyChild(Tween c, float localTime, bool fire)
        {
            if (!c.active || c.TargetGone) return;
            float ct = localTime - c.seqStart - c.delay;
            if (ct < 0)
            {
                if (c.started) c.GotoTime(0, false);
                return;
            }
            if (!c.started) c.Startup();
            c.GotoTime(ct, fire);
        }

        internal override void ResetState()
        {
            lastLocal = -1f;
            lastLoop = 0;
            foreach (var c in children) { c.isComplete = false; c.stepsDone = 0; c.ResetState(); }
        }
    }

    /// <summary>A path through waypoints: the start position, then the given points.</summary>
    internal sealed class PathData
    {
        internal Transform tr;
        internal bool local, closed, lookAt;
        internal Vector3[] waypoints;
        internal PathMode mode;
        internal float lookAhead;
        internal Vector3? forward;
        internal Vector3[] pts;
        internal float[] cum;
        internal float length;
        internal int lastWp = -1;

        internal void Build()
        {
            if (pts != null) return;
            var list = new List<Vector3> { local ? tr.localPosition : tr.position };
            if (waypoints != null) list.AddRange(waypoints);
            if (closed) list.Add(list[0]);
            pts = list.ToArray();
            cum = new float[pts.Length];
            for (int i = 1; i < pts.Length; i++) cum[i] = cum[i - 1] + (pts[i] - pts[i - 1]).magnitude;
            length = cum[pts.Length - 1];
        }

        internal Vector3 At(float d)
        {
            if (d <= 0 || pts.Length == 1) return pts[0];
            if (d >= length) return pts[pts.Length - 1];
            int i = 1;
            while (i < pts.Length - 1 && cum[i] < d) i++;
            float seg = cum[i] - cum[i - 1];
            float k = seg > 0 ? (d - cum[i - 1]) / seg : 1f;
            return pts[i - 1] + (pts[i] - pts[i - 1]) * k;
        }

        /// <summary>Index of the last waypoint reached at distance d (0 is the start point).</summary>
        internal int WaypointAt(float d)
        {
            int idx = 0;
            for (int i = 1; i < cum.Length; i++)
            {
                if (cum[i] <= d + 1e-4f) idx = i; else break;
            }
            return idx;
        }

        internal float TimeFraction(int waypoint)
        {
            waypoint = Math.Max(0, Math.Min(waypoint, cum.Length - 1));
            return length > 0 ? cum[waypoint] / length : 0f;
        }

        internal void Apply(Tweener tw, float f, bool fire)
        {
            if (tr == null) return;
            f = Math.Max(0f, Math.Min(1f, f));
            float d = f * length;
            Vector3 p = At(d);
            if (local) tr.localPosition = p; else tr.position = p;
            if (lookAt) Orient(d, p);

            int wp = WaypointAt(d);
            if (wp == lastWp) return;
            if (!fire || tw.onWaypointChange == null) { lastWp = wp; return; }
            if (wp > lastWp)
            {
                // Every waypoint passed is reported once, in order.
                while (lastWp < wp && tw.active) { lastWp++; tw.onWaypointChange(lastWp); }
            }
            else { lastWp = wp; tw.onWaypointChange(wp); }
        }

        /// <summary>2D orientation toward a point lookAhead (a fraction of the path) further on.</summary>
        void Orient(float d, Vector3 p)
        {
            // Full3D leaves the rotation alone here, whereas the real look-at also turns the
            // target along a Full3D path.
            if (mode == PathMode.Ignore || mode == PathMode.Full3D || length <= 0) return;
            float ahead = lookAhead * length;
            Vector3 dir = d + ahead <= length ? At(d + ahead) - p : At(length) - At(Math.Max(0f, length - ahead));
            if (Math.Abs(dir.x) < 1e-5f && Math.Abs(dir.y) < 1e-5f) return;
            float theta = MathF.Atan2(dir.y, dir.x) * 57.29578f;
            float phi = 0f;
            if (forward.HasValue && (forward.Value.x != 0 || forward.Value.y != 0))
                phi = MathF.Atan2(forward.Value.y, forward.Value.x) * 57.29578f;
            Vector3 e;
            float a = Wrap(theta - phi);
            if (mode == PathMode.TopDown2D || Math.Abs(a) <= 90f) e = new Vector3(0f, 0f, a);
            else e = new Vector3(0f, 180f, Wrap(180f - theta - phi)); // mirrored to face backwards
            if (local) tr.localEulerAngles = e; else tr.eulerAngles = e;
        }

        static float Wrap(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            if (a <= -180f) a += 360f;
            return a;
        }
    }

    internal static class Eases
    {
        internal static float Evaluate(Ease e, float t, float s)
        {
            const float PI = MathF.PI;
            switch (e)
            {
                case Ease.InSine: return 1f - MathF.Cos(t * PI / 2f);
                case Ease.OutSine: return MathF.Sin(t * PI / 2f);
                case Ease.InOutSine: return -(MathF.Cos(PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
                case Ease.InOutBack:
                    // The overshoot is used as given, whereas the real InOutBack first scales it
                    // by 1.525, so the swing here is smaller.
                    return t < 0.5f ? 0.5f * Evaluate(Ease.InBack, 2f * t, s) : 0.5f + 0.5f * Evaluate(Ease.OutBack, 2f * t - 1f, s);
                default: return t;
            }
        }
    }

    /// <summary>Builders for value tweens shared by DOTween.To and the shortcut extensions.</summary>
    internal static class Tweens
    {
        internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            var t = new Tweener(target, duration);
            float start = 0f, change = 0f;
            t.startup = () => { start = get(); change = t.isRelative ? end : end - start; };
            t.measure = () => Math.Abs(change);
            t.apply = f => set(start + change * f);
            return t;
        }

        internal static Tweener Vec(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var t = new Tweener(target, duration);
            Vector3 start = default, change = default;
            t.startup = () => { start = get(); change = t.isRelative ? end : end - start; };
            t.measure = () => change.magnitude;
            t.apply = f => set(start + change * f);
            return t;
        }

        /// <summary>An oscillation around the start value that decays to nothing at the end.</summary>
        internal static Tweener Wobble(object target, Func<Vector3> get, Action<Vector3> set, Func<float, Vector3> offset, float duration)
        {
            var t = new Tweener(target, duration);
            Vector3 start = default;
            t.easeType = Ease.Linear;
            t.startup = () => start = get();
            t.apply = f => set(f >= 1f ? start : start + offset(Math.Max(0f, f)));
            return t;
        }
    }
}
