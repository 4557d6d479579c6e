// Stand-in for the Unity engine (not the real engine): Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true, awoken, live;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (destroyed || !awoken || !gameObject.activeInHierarchy) return;
                if (value && !live) { live = true; Engine.Message(this, "OnEnable"); }
                else if (!value && live) { live = false; Engine.Message(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled => enabledFlag && !destroyed && gameObject.activeInHierarchy;

        // The object became active in the hierarchy (or the component was added to an active one).
        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Message(this, "Awake");
            }
            if (enabledFlag && !live && !destroyed && gameObject.activeInHierarchy) { live = true; Engine.Message(this, "OnEnable"); }
        }
        // The object left the active hierarchy or the component is being destroyed.
        internal void Sleep()
        {
            if (live) { live = false; Engine.Message(this, "OnDisable"); }
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
        }
    }
}
