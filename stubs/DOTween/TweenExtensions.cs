// Stands in for DOTween (Demigiant): the chained settings (SetXxx / OnXxx) and the controls on a tween.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t != null) { t.SetEase(ease); t.overshoot = overshoot; }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null && !t.started) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started) t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null && !t.started) t.isRelative = isRelative;
            return t;
        }

        /// <summary>The duration given at creation becomes a speed, in units (or degrees) a second.</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            if (t != null && !t.started && !(t is Sequence)) t.isSpeedBased = isSpeedBased;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { if (t != null) t.autoKill = autoKill; return t; }

        public static T OnStart<T>(this T t, TweenCallback cb) where T : Tween { if (t != null) t.onStart = cb; return t; }
        public static T OnPlay<T>(this T t, TweenCallback cb) where T : Tween { if (t != null) t.onPlay = cb; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback cb) where T : Tween { if (t != null) t.onUpdate = cb; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback cb) where T : Tween { if (t != null) t.onStepComplete = cb; return t; }
        public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween { if (t != null) t.onComplete = cb; return t; }
        public static T OnKill<T>(this T t, TweenCallback cb) where T : Tween { if (t != null) t.onKill = cb; return t; }

        /// <summary>Path tweens: called with each waypoint index reached, 0 being the start point.</summary>
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> cb) where T : Tween
        {
            if (t != null) t.onWaypointChange = cb;
            return t;
        }

        /// <summary>Path tweens: turn the target toward a point lookAhead (0-1 of the path) further on.</summary>
        public static T SetLookAt<T>(this T t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null) where T : Tween
        {
            if (t is Tweener tw && tw.path != null)
            {
                tw.path.lookAt = true;
                tw.path.lookAhead = lookAhead < 0.0001f ? 0.0001f : lookAhead;
                // The up argument is never stored here. DOTween itself keeps it and uses it as the
                // up axis when it turns the target along the path, so code passing a custom up
                // sees no effect in this stub.
                tw.path.forward = forwardDirection;
            }
            return t;
        }

        /// <summary>Path tweens: closePath adds a segment back to the start. Axis locks are kept only.</summary>
        public static T SetOptions<T>(this T t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None,
            AxisConstraint lockRotation = AxisConstraint.None) where T : Tween
        {
            // lockPosition and lockRotation are ignored here. In DOTween they freeze the chosen
            // axes of the target's position and rotation while it follows the path.
            if (t is Tweener tw && tw.path != null && !tw.started) tw.path.closed = closePath;
            return t;
        }

        // ---- sequences ----

        public static Sequence Append(this Sequence s, Tween t) { s?.Append(t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s?.Join(t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s?.Insert(atPosition, t); return s; }

        public static Sequence Prepend(this Sequence s, Tween t)
        {
            if (s == null || t == null) return s;
            s.Prepend(t.delay + t.FullDuration);
            s.Insert(0f, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval) { s?.AppendInterval(interval); return s; }
        public static Sequence PrependInterval(this Sequence s, float interval) { s?.Prepend(interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback cb) { s?.AddCallback(s.duration, cb); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback cb) { s?.AddCallback(atPosition, cb); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
        public static void Complete(this Tween t) => t?.DoComplete();
        public static void Restart(this Tween t, bool includeDelay = true) => t?.DoRestart(includeDelay);

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isPlaying) { t.isPlaying = true; t.playFired = false; }
            return t;
        }

        public static void TogglePause(this Tween t)
        {
            if (t == null) return;
            if (t.isPlaying) t.Pause(); else t.Play();
        }

        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying && !t.isComplete;
        public static bool IsComplete(this Tween t) => t != null && t.isComplete;

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            return includeLoops ? t.FullDuration : t.duration;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            if (includeLoops || t.duration <= 0) return t.elapsed;
            return t.isComplete ? t.duration : t.elapsed % t.duration;
        }

        /// <summary>0 to 1 of the whole tween (or of the current loop); a finished tween keeps 1.</summary>
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            if (t.isComplete) return 1f;
            if (t.duration <= 0) return 0f;
            if (includeLoops && t.loops >= 0) return t.elapsed / t.FullDuration;
            return (t.elapsed % t.duration) / t.duration;
        }

        /// <summary>Path tweens: jump to a waypoint (0 is the start point) without firing callbacks.</summary>
        public static void GotoWaypoint(this Tween t, int waypointIndex, bool andPlay = false)
        {
            if (!(t is Tweener tw) || tw.path == null || !tw.active) return;
            tw.delayElapsed = tw.delay;
            if (!tw.started) { tw.Startup(); if (!tw.active) return; }
            tw.GotoTime(tw.path.TimeFraction(waypointIndex) * tw.duration, false);
            tw.path.lastWp = System.Math.Max(0, System.Math.Min(waypointIndex, tw.path.pts.Length - 1));
            if (andPlay) tw.Play(); else tw.Pause();
        }
    }
}
