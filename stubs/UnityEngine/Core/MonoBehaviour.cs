// Stands in for UnityEngine.MonoBehaviour: coroutines and Invoke, run by the engine stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal readonly List<Engine.PendingInvoke> invokes = new List<Engine.PendingInvoke>();

        public bool useGUILayout { get; set; }

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            routines.Add(c);
            c.Step(Engine.Phase.Immediate);
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = GameObject.FindMessage(GetType(), methodName);
            // A name with no matching method throws here, where Unity logs an error that the
            // coroutine couldn't be started.
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in routines.ToArray())
                if (c.Runs(routine)) c.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.ToArray())
                if (c.methodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) => invokes.Add(new Engine.PendingInvoke(methodName, Time.time + time, -1f));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add(new Engine.PendingInvoke(methodName, Time.time + time, repeatRate));

        public void CancelInvoke() => invokes.Clear();

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        public bool IsInvoking() => invokes.Count > 0;

        public bool IsInvoking(string methodName) => invokes.Exists(i => i.method == methodName);
    }
}
