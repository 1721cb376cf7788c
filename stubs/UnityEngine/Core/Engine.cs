// The engine stand-in's frame loop: life cycle in Unity's order, coroutines, Invoke, Destroy, Instantiate and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Phase { Immediate, Fixed, Update, EndOfFrame }

        internal sealed class PendingInvoke
        {
            internal readonly string method;
            internal float at;
            internal readonly float repeat;
            internal PendingInvoke(string method, float at, float repeat) { this.method = method; this.at = at; this.repeat = repeat; }
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;
        static string pendingScene;
        static bool loading;

        /// <summary>Where each printed line goes: standard output unless a test or the host points it elsewhere.</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>What the host says each scene carries: the root component types of a scene, or null for an unknown scene.</summary>
        public static Func<string, IEnumerable<Type>> SceneRoots = name => null;

        /// <summary>Lets the host set the values a scene holds on its root components, after they are filled and before they wake.</summary>
        public static Action<string, IEnumerable<Component>> SceneBuilt = (name, components) => { };

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static void Print(string line) => Output(line);

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            Changed();
        }

        // Bumped by whatever changes which behaviours are live (objects, parents, active state,
        // components, waking, destroying), so a frame's passes reuse one list until then.
        static int version;
        static int listedVersion = -1;
        static List<MonoBehaviour> listed;

        internal static void Changed() => version++;

        internal static List<GameObject> SceneObjects()
        {
            objects.RemoveAll(g => g.destroyed);
            return objects.ToList();
        }

        internal static IEnumerable<T> Live<T>() where T : Component =>
            ActiveObjects().SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed);

        static List<MonoBehaviour> ActiveBehaviours()
        {
            if (listedVersion == version) return listed;
            var result = new List<MonoBehaviour>();
            List<GameObject> active = ActiveObjects();
            for (int i = 0; i < active.Count; i++)
            {
                List<Component> components = active[i].components;
                for (int j = 0; j < components.Count; j++)
                    if (components[j] is MonoBehaviour mb && !mb.destroyed && mb.awoken) result.Add(mb);
            }
            listedVersion = version;
            return listed = result;
        }

        // The behaviour's own message of that name taking no argument, or null.
        static MethodInfo Message(MonoBehaviour mb, string method)
        {
            Type type = mb.GetType();
            if (!messageCache.TryGetValue((type, method), out MethodInfo m))
            {
                m = GameObject.FindMessage(type, method);
                if (m != null && m.GetParameters().Length != 0) m = null;
                messageCache[(type, method)] = m;
            }
            return m;
        }

        static int activePass;
        static int activeVersion = -1;
        static List<GameObject> activeObjects;

        // The scene's objects that are active in the hierarchy, in the order they came: each
        // parent's state is worked out once a pass.

        static List<GameObject> ActiveObjects()
        {
            if (activeVersion == version) return activeObjects;
            objects.RemoveAll(g => g.destroyed);
            int pass = ++activePass;
            var result = new List<GameObject>(objects.Count);
            for (int i = 0; i < objects.Count; i++)
                if (IsActive(objects[i], pass)) result.Add(objects[i]);
            activeVersion = version;
            return activeObjects = result;
        }

        static bool IsActive(GameObject g, int pass)
        {
            if (g.activePass == pass) return g.activeInPass;
            Transform parent = g.transform.parent;
            g.activeInPass = !g.destroyed && !g.isPrefab && g.activeSelfFlag && (parent == null || IsActive(parent.gameObject, pass));
            g.activePass = pass;
            return g.activeInPass;
        }

        // ---- life cycle ----

        internal static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = Message(mb, method);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, null);
                if (result is IEnumerator routine && !mb.destroyed) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Changed();
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (!loading && c is MonoBehaviour mb) Wake(mb);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (loading) return;
            foreach (Component c in go.components.ToArray())
            {
                if (active && c is Animation anim && anim.enabled && anim.playAutomatically) anim.Play();
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active) Wake(mb);
                else if (mb.awoken)
                {
                    mb.StopAllCoroutines();
                    if (mb.enabled) Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading || !(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) Wake(mb);
            else Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        // ---- the frame ----

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) Frame();
        }

        static void Frame()
        {
            Time.Advance();
            Input.NextFrame();
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (!mb.started && mb.enabled && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            fixedAccumulator += Time.deltaTime;
            // Every accumulated fixed step runs, however long the frame was; Unity caps the time
            // simulated per frame at Time.maximumDeltaTime, so a long frame there runs fewer
            // FixedUpdate calls.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                RunAll("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                StepRoutines(Phase.Fixed);
                Time.inFixedTimeStep = false;
            }
            RunAll("Update");
            foreach (MonoBehaviour mb in ActiveBehaviours()) if (mb.invokes.Count > 0) RunInvokes(mb);
            StepRoutines(Phase.Update);
            RunAll("LateUpdate");
            StepRoutines(Phase.EndOfFrame);
            // Destroyed objects are removed only after the end-of-frame routines; Unity documents
            // destruction as done after the current Update loop and before rendering, so its
            // WaitForEndOfFrame code no longer finds them.
            FlushDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void RunAll(string method)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (mb.started && Message(mb, method) != null && mb.isActiveAndEnabled) Call(mb, method);
        }

        static void StepRoutines(Phase phase)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (mb.routines.Count > 0)
                foreach (Coroutine c in mb.routines.ToArray())
                    if (!mb.destroyed && mb.gameObject.activeInHierarchy) c.Step(phase);
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (PendingInvoke inv in mb.invokes.ToArray())
            {
                if (Time.time < inv.at - Time.Slack || mb.destroyed) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat;
                else mb.invokes.Remove(inv);
                MethodInfo m = GameObject.FindMessage(mb.GetType(), inv.method);
                try { m?.Invoke(mb, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        static void FlushDestroys()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.at - Time.Slack > Time.time) continue;
                destroyQueue.Remove(entry);
                if (!Object.IsDead(entry.target)) DestroyNow(entry.target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            Changed();
            switch (obj)
            {
                case GameObject go:
                    foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                    bool wasActive = go.activeInHierarchy;
                    foreach (Component c in go.components.ToArray()) DestroyComponent(c, wasActive);
                    go.transform.parent?.children.Remove(go.transform);
                    go.destroyed = true;
                    objects.Remove(go);
                    break;
                // Destroying a Transform here destroys its whole GameObject; Unity refuses to
                // destroy a Transform component and logs an error instead.
                case Transform t:
                    DestroyNow(t.gameObject);
                    break;
                case Component c:
                    DestroyComponent(c, c.gameObject.activeInHierarchy);
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyComponent(Component c, bool wasActive)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (wasActive && mb.enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- scenes ----

        internal static string ActiveScene { get; private set; } = "";

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Unloads the current scene (all but DontDestroyOnLoad objects) and builds the named one from the host's list.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            ActiveScene = name;
            IEnumerable<Type> roots = SceneRoots(name);
            // By this point an unknown name has already emptied the current scene, and it only
            // prints a line; Unity's LoadScene logs an error for a scene that is not in the build
            // and keeps the current scene.
            if (roots == null)
            {
                Print("scene " + name + ": no such scene in the host");
                return;
            }
            loading = true;
            var built = new List<GameObject>();
            try
            {
                foreach (Type type in roots)
                {
                    var go = new GameObject(type.Name);
                    go.AddComponent(type);
                    built.Add(go);
                    Resources.AddSceneChildren(go, type.Name, built);
                }
                // The scene objects the index names ("@Name") join the list as they are made.
                for (int i = 0; i < built.Count; i++)
                    foreach (Component c in built[i].GetComponentsInChildren<Component>(true)) SceneFiller.Fill(c, built);
            }
            finally { loading = false; }
            SceneBuilt(name, built.SelectMany(g => g.components).ToList());
            Print("scene " + name + " loaded");
            foreach (GameObject go in built) ActiveChanged(go, true);
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is Component comp)
            {
                var map = new Dictionary<object, object>();
                GameObject copy = CloneTree(comp.gameObject, parent, position, rotation, map);
                return (Object)map[comp] ?? copy;
            }
            if (original is GameObject go) return CloneTree(go, parent, position, rotation, new Dictionary<object, object>());
            var asset = (Object)Activator.CreateInstance(original.GetType(), true);
            SceneFiller.CopyFields(original, asset, new Dictionary<object, object>(), true);
            asset.name = original.name + "(Clone)";
            return asset;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Vector3? position, Quaternion? rotation, Dictionary<object, object> map)
        {
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = CopyObject(original, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform))
                        SceneFiller.CopyFields(from, pair.Value, map, from.GetType().Assembly == typeof(Engine).Assembly);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { loading = wasLoading; }
            if (!loading && copy.activeInHierarchy) ActiveChanged(copy, true);
            return copy;
        }

        static GameObject CopyObject(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, isPlaceholder = original.isPlaceholder, isOwn = original.isOwn };
            copy.activeSelfFlag = original.activeSelfFlag;
            Changed();
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(copy);
                copy.components.Add(cc);
                Changed();
                if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
                CopyObject(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Resets the engine between tests: no objects, no queued work, time at zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            Changed();
            destroyQueue.Clear();
            pendingScene = null;
            fixedAccumulator = 0f;
            QuitRequested = false;
            ActiveScene = "";
            Time.ResetClock();
            InputQueue.frames.Clear();
            Input.NextFrame();
            Physics2D.contacts.Clear();
        }
    }
}
