// Stands in for UnityEngine.Component and Behaviour: what every component reaches through its GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) => owner = go;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name
        {
            get => owner != null ? owner.name : base.name;
            set { if (owner != null) owner.name = value; else base.name = value; }
        }

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public Component GetComponent(Type type) => owner.GetComponent(type);

        public Component GetComponent(string type) => owner.GetComponent(type);

        public T[] GetComponents<T>() => owner.GetComponents<T>();

        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();

        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        public bool CompareTag(string value) => owner.CompareTag(value);

        public void SendMessage(string methodName) => owner.SendMessage(methodName);

        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);

        /// <summary>
        /// Left out, options is DontRequireReceiver here; Unity's BroadcastMessage overloads
        /// without options use RequireReceiver, which logs an error when no object in the hierarchy
        /// has the method.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver) => owner.BroadcastMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && !destroyed && gameObject.activeInHierarchy;
    }
}
