// Stands in for Unity's coroutines and yield instructions: a stack of IEnumerators stepped by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// Progress here is only 0 or 1, and allowSceneActivation has no effect in this class; in
        /// Unity, progress rises while loading and holds at 0.9 while allowSceneActivation is
        /// false.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        object waitingOn;
        float resumeAt;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) => stack.Contains(routine);

        internal void Stop()
        {
            finished = true;
            owner.routines.Remove(this);
        }

        bool Ready(Engine.Phase phase)
        {
            switch (waitingOn)
            {
                case null: return phase == Engine.Phase.Update || phase == Engine.Phase.Immediate;
                case WaitForSeconds _: return phase == Engine.Phase.Update && Time.time >= resumeAt - Time.Slack;
                case WaitForEndOfFrame _: return phase == Engine.Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Engine.Phase.Fixed;
                case Coroutine other: return phase == Engine.Phase.Update && other.finished;
                case AsyncOperation op: return phase == Engine.Phase.Update && op.isDone;
                default: return phase == Engine.Phase.Update;
            }
        }

        // Runs the routine on until its next wait, if what it waits on is over in this phase.
        internal void Step(Engine.Phase phase)
        {
            if (finished || (phase != Engine.Phase.Immediate && !Ready(phase))) return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (finished) return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object value = top.Current;
                if (value is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = value;
                if (value is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            Stop();
        }
    }
}
