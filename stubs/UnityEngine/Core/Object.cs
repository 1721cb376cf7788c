// Stands in for UnityEngine.Object: names, Unity's "== null" for destroyed objects, Destroy, Instantiate, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            // An object that was never named reads as its type's name here, where Unity gives an
            // empty string.
            get => objectName ?? GetType().Name;
            set => objectName = value;
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => id;

        internal static bool IsDead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aDead = IsDead(a), bDead = IsDead(b);
            if (aDead || bDead) return aDead && bDead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsDead(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => id;

        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsDead(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsDead(obj)) return;
            Engine.DestroyNow(obj);
        }

        internal virtual void OnEngineDestroy() => destroyed = true;

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity accepts only root objects and warns on others, while this stub marks the root
            // of whatever object it is given.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null, null);

        /// <summary>
        /// worldPositionStays is ignored here, unlike Unity.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, position, rotation);

        public static Object Instantiate(Object original) => Engine.Clone(original, null, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject)) return Engine.SceneObjects().Where(g => g.activeInHierarchy).ToArray();
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed)
                .Cast<Object>().ToArray();
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
