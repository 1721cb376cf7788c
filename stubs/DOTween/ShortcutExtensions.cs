// Stands in for DOTween (Demigiant): the Transform shortcuts (DOMove, DOPath ...) and the by-target controls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- moves ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweens.Vec(target, () => target.position, v => target.position = v, endValue, duration);

        /// <summary>
        /// The snapping argument is ignored by the moves in this stub, whereas the real shortcuts
        /// round each value to a whole number when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweens.Vec(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(target, () => target.position.x,
                x => { var p = target.position; p.x = x; target.position = p; }, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(target, () => target.position.y,
                y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration);

        // ---- scale ----

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Tweens.Vec(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => Tweens.Float(target, () => target.localScale.y,
                y => { var s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);

        // ---- rotation ----

        /// <summary>Tweens the euler angles; Fast takes the short way round on each axis.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new Tweener(target, duration);
            Vector3 start = default, change = default;
            t.startup = () =>
            {
                start = target.eulerAngles;
                // WorldAxisAdd and LocalAxisAdd only add to the euler angles here, whereas the
                // real modes turn the target about world or local axes.
                if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd || t.isRelative) change = endValue;
                else if (mode == RotateMode.FastBeyond360) change = endValue - start;
                else change = new Vector3(Delta(start.x, endValue.x), Delta(start.y, endValue.y), Delta(start.z, endValue.z));
            };
            t.measure = () => change.magnitude;
            t.apply = f => target.eulerAngles = start + change * f;
            return t;
        }

        /// <summary>Adds the rotation bit by bit, so it combines with other rotations of the target.</summary>
        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new Tweener(target, duration);
            float done = 0f;
            t.startup = () => done = 0f;
            t.measure = () => byValue.magnitude;
            t.apply = f =>
            {
                target.localEulerAngles = target.localEulerAngles + byValue * (f - done);
                done = f;
            };
            return t;
        }

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        // ---- punch and shake: oscillations that end where they began ----

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f, bool snapping = false)
            => Tweens.Wobble(target, () => target.localPosition, v => target.localPosition = v,
                f => punch * Punch(f, vibrato, elasticity), duration);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
            => Tweens.Wobble(target, () => target.localScale, v => target.localScale = v,
                f => punch * Punch(f, vibrato, elasticity), duration);

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // Deterministic (no UnityEngine.Random, so the game's random sequence is untouched).
            float shakes = Math.Max(1f, vibrato * duration);
            // The randomness argument is ignored and each axis follows a fixed sine, unlike the
            // real shake, which picks random directions spread by randomness.
            return Tweens.Wobble(target, () => target.localPosition, v => target.localPosition = v, f =>
            {
                float fade = fadeOut ? 1f - f : 1f;
                float a = f * shakes * 2f * MathF.PI;
                return new Vector3(strength.x * MathF.Sin(a) * fade, strength.y * MathF.Sin(a * 1.37f + 1f) * fade,
                    strength.z * MathF.Sin(a * 0.73f + 2f) * fade);
            }, duration);
        }

        /// <summary>Decaying sine: vibrato half-swings, the ones against the punch scaled by elasticity.</summary>
        static float Punch(float f, int vibrato, float elasticity)
        {
            float s = MathF.Sin(f * MathF.PI * Math.Max(1, vibrato));
            if (s < 0) s *= Math.Max(0f, Math.Min(1f, elasticity));
            return s * (1f - f);
        }

        // ---- paths (linear segments by length, whatever the PathType) ----

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTween(target, path, duration, pathMode, false);

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTween(target, path, duration, pathMode, true);

        /// <summary>
        /// Resolution and gizmoColor never reach this method, so no path gizmo is drawn in the
        /// editor as the real DOPath does.
        /// </summary>
        static Tweener PathTween(Transform target, Vector3[] path, float duration, PathMode mode, bool local)
        {
            var t = new Tweener(target, duration);
            t.path = new PathData { tr = target, local = local, mode = mode, waypoints = (Vector3[])path?.Clone() };
            return t;
        }

        // ---- controls by target ----

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static int DOPause(this Component target)
        {
            int n = 0;
            foreach (var t in DOTween.Running())
                if (ReferenceEquals(t.target, target) && t.isPlaying) { t.Pause(); n++; }
            return n;
        }

        public static int DOPlay(this Component target)
        {
            int n = 0;
            foreach (var t in DOTween.Running())
                if (ReferenceEquals(t.target, target) && !t.isPlaying && !t.isComplete) { t.Play(); n++; }
            return n;
        }

        public static int DORestart(this Component target, bool includeDelay = true)
        {
            int n = 0;
            foreach (var t in DOTween.Running())
                if (ReferenceEquals(t.target, target)) { t.DoRestart(includeDelay); n++; }
            return n;
        }

        public static int DOTogglePause(this Component target)
        {
            int n = 0;
            foreach (var t in DOTween.Running())
                if (ReferenceEquals(t.target, target)) { t.TogglePause(); n++; }
            return n;
        }
    }
}
