// Stands in for DOTween (Demigiant): the DOTween entry class, enums, callbacks and the frame driver.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    /// <summary>
    /// Only the sine, quad, cubic and back curves are here; the real enum also has expo, circ,
    /// elastic, bounce and flash eases, among others.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack
    }

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D, Sideways2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    /// <summary>Global settings, factories and the list of running tweens.</summary>
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static bool defaultAutoKill = true;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static bool defaultRecyclable;
        public static bool useSafeMode = true;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;
        public static float timeScale = 1f;

        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        /// <summary>
        /// Returns nothing in this stub, unlike the real Init, which returns an object for chaining
        /// further settings such as SetCapacity.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (recycleAllByDefault.HasValue) defaultRecyclable = recycleAllByDefault.Value;
            if (useSafeMode.HasValue) DOTween.useSafeMode = useSafeMode.Value;
            if (logBehaviour.HasValue) DOTween.logBehaviour = logBehaviour.Value;
            EnsureDriver();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Tweens.Float(null, () => getter(), x => setter(x), endValue, duration);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => Tweens.Float(null, () => getter(), x => setter((int)Math.Round(x)), endValue, duration);

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Tweens.Vec(null, () => getter(), v => setter(v), endValue, duration);

        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills every running tween whose target or id is the given object.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in Running())
                if (t.Matches(targetOrId)) { t.DoKill(complete); n++; }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (var t in Running()) { t.DoKill(complete); n++; }
            return n;
        }

        public static bool IsTweening(object targetOrId)
        {
            foreach (var t in Running())
                if (t.Matches(targetOrId) && t.isPlaying && !t.isComplete) return true;
            return false;
        }

        public static int TotalPlayingTweens()
        {
            int n = 0;
            foreach (var t in Running()) if (t.isPlaying && !t.isComplete) n++;
            return n;
        }

        // ---- internals ----

        /// <summary>Top-level live tweens (not nested in a sequence), as a snapshot.</summary>
        internal static Tween[] Running()
        {
            CheckReset();
            tweens.RemoveAll(t => !t.active || t.owner != null);
            return tweens.ToArray();
        }

        internal static void Register(Tween t)
        {
            EnsureDriver();
            tweens.Add(t);
        }

        /// <summary>A driver that existed and is gone means the world was reset: old tweens go too.</summary>
        static void CheckReset()
        {
            if (!ReferenceEquals(driver, null) && (driver == null || driver.gameObject == null))
            {
                tweens.Clear();
                driver = null;
            }
        }

        static void EnsureDriver()
        {
            CheckReset();
            if (!ReferenceEquals(driver, null)) return;
            var go = new GameObject("[DOTween]");
            driver = go.AddComponent<DOTweenComponent>();
            UnityEngine.Object.DontDestroyOnLoad(go);
        }

        /// <summary>One frame: advances every live tween created before this frame's step.</summary>
        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in Running())
            {
                if (!t.active || t.owner != null) continue;
                // Destroyed targets are dropped and errors caught below whatever useSafeMode
                // holds; the real library does both only in safe mode and otherwise lets the
                // exception through.
                if (t.TargetGone) { t.active = false; continue; } // target destroyed: killed quietly
                try
                {
                    t.Advance((t.isIndependentUpdate ? unscaledDeltaTime : deltaTime) * timeScale);
                }
                catch (Exception e)
                {
                    // Safe mode: a tween whose update or callback throws is killed, the rest go on.
                    t.active = false;
                    Debug.LogError("DOTween: a tween was killed after an error: " + e);
                }
            }
        }
    }

    /// <summary>The object that drives all tweens from the frame loop.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// Tweens advance only in Update here; the real driver also steps tweens set to LateUpdate,
        /// FixedUpdate or manual updating.
        /// </summary>
        void Update()
        {
            DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}
