// Stands in for UnityEngine.GameObject: components, active state, tags, layers, messages, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isPrefab;
        // A blank object standing for one a scene would hold: GetComponent adds what is asked of it.
        internal bool isPlaceholder;
        // An object the index built for one field ("* form"): no other field takes its engine components.
        internal bool isOwn;
        // The engine's note of this object's state in its current pass over the scene.
        internal int activePass;
        internal bool activeInPass;
        Transform ownTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            if (register) Engine.Register(this);
        }

        public Transform transform => ownTransform;

        public GameObject gameObject => this;

        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy => !destroyed && !isPrefab && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Always the active scene, where Unity gives the scene the object belongs to, which
        /// differs for objects kept with DontDestroyOnLoad.
        /// </summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            Engine.Changed();
            // Unity prints nothing on SetActive, while this stub writes a show or hide line with
            // the object's path for each change on a non-prefab object.
            if (!isPrefab) Engine.Print((value ? "show " : "hide ") + transform.Path);
            if (wasActive != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => AddComponent(type, false);

        Component AddComponent(Type type, bool fill)
        {
            if (type == typeof(Transform)) return transform;
            var added = new List<Component>();
            Component c = Attach(type, added);
            // What a placeholder gains is filled as the scene would have set it, before it wakes.
            if (fill)
                foreach (Component a in added) SceneFiller.FillAdded(a);
            // Every required component is on the object before any of them wakes; the one asked
            // for wakes first.
            foreach (Component a in added) Engine.ComponentAdded(a);
            return c;
        }

        Component Attach(Type type, List<Component> added)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.Changed();
            added.Add(c);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type required in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (required != null && required != typeof(Transform) && !components.Any(o => !o.destroyed && required.IsInstanceOfType(o)))
                        Attach(required, added);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            Component found = components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
            // Unity returns null for a missing component, but here a placeholder asked for a
            // concrete component type gains a new, filled one and returns it.
            if (found == null && isPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                found = AddComponent(type, true);
            return found;
        }

        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isPlaceholder) return default;
            T own = GetComponents<T>().FirstOrDefault();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return isPlaceholder ? GetComponent<T>() : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeSelfFlag) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Inactive objects are searched too, where Unity's GetComponentInParent without
                // includeInactive skips them.
                T found = t.gameObject.GetComponents<T>().FirstOrDefault();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string value) => tag == value;

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = FindMessage(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                try
                {
                    object result = m.Invoke(c, ps.Length == 0 ? null : new[] { Argument(value, ps[0].ParameterType) });
                    if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + transform.Path);
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
        {
            // The options argument only reaches the children's calls and is never checked, so no
            // error is logged when nothing receives the message, where Unity logs one under
            // RequireReceiver.
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, value, options);
        }

        // A message's text argument (from a button's wiring) is read as the handler's parameter type.
        static object Argument(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            // Unity passes the value unchanged and needs it to match the parameter, while here a
            // string is converted to the parameter's type.
            if (!(value is string text) || type.IsAssignableFrom(typeof(string))) return value;
            if (type.IsEnum) return Enum.IsDefined(type, text) ? Enum.Parse(type, text) : Enum.Parse(type, text, true);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static MethodInfo FindMessage(Type type, string methodName)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == methodName && mi.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            // Unity returns null when no active object matches, but this stub never returns null.
            foreach (GameObject g in Engine.SceneObjects())
                if (g.activeInHierarchy && (g.name == name || g.transform.Path.EndsWith("/" + name.TrimStart('/')))) return g;
            // A name no live object carries stands for an object the scene would hold: a blank
            // placeholder of that name, made once and found by later lookups.
            return new GameObject(name.Substring(name.LastIndexOf('/') + 1)) { isPlaceholder = true };
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag) ?? TaggedPlaceholder(tag);

        // A tag no live object carries stands for an object the scene would hold under it: a blank
        // placeholder with that tag, made once and found by later lookups.
        static GameObject TaggedPlaceholder(string tag)
        {
            // Unity returns null for a tag that no active object has, but here only an empty or
            // "Untagged" tag gives null.
            if (string.IsNullOrEmpty(tag) || tag == "Untagged") return null;
            return new GameObject(tag) { tag = tag, isPlaceholder = true };
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        /// <summary>
        /// Unity's primitive comes with a mesh, a renderer and a collider, while this one has only
        /// its name and its Transform.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());
    }
}
