// Stands in for UnityEngine.Transform: a hierarchy of local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal string Path => parentTransform == null ? gameObject.name : parentTransform.Path + "/" + gameObject.name;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            // A placeholder holds whatever child the code asks of it: blank ones are added up to that index.
            while (gameObject.isPlaceholder && index >= children.Count && index >= 0)
                Placeholder("child" + children.Count);
            // Past the last child, the list indexer throws ArgumentOutOfRangeException, whereas
            // Unity throws a UnityException for an out-of-range child index.
            return children[index];
        }

        Transform Placeholder(string childName)
        {
            var go = new GameObject(childName, !gameObject.isPrefab && !root.gameObject.isPrefab) { isPlaceholder = true };
            go.transform.SetParent(this, false);
            return go.transform;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            Engine.Changed();
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, gameObject.activeInHierarchy);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray()) child.SetParent(null);
        }

        /// <summary>
        /// A root transform gives 0 here, whereas Unity gives its index among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

        public void SetAsLastSibling()
        {
            // A root transform keeps its place here, whereas Unity moves it to the end of the
            // scene's root objects.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = t.children.FirstOrDefault(c => c.gameObject.name == part);
                t = found ?? (t.gameObject.isPlaceholder ? t.Placeholder(part) : null);
                if (t == null) return null;
            }
            return t;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                if (t == other) return true;
            return false;
        }

        static float Div(float a, float b) => b == 0f ? a : a / b;

        /// <summary>
        /// Scales are multiplied axis by axis, with no account of the rotations between levels,
        /// which Unity's lossyScale does factor in.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                if (parentTransform == null) return s;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        /// <summary>
        /// forward can only be read here, whereas Unity also lets it be set.
        /// </summary>
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 local)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
        }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (world - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : TransformDirection(translation);

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void LookAt(Transform target) => LookAt(target.position);

        /// <summary>
        /// This turns forward onto the target by the shortest arc, so the transform may roll,
        /// whereas Unity's LookAt keeps its up vector toward world up.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.FromToRotation(Vector3.forward, d);
        }
    }
}
