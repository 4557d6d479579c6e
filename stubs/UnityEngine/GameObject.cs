// Stand-in for the Unity engine (not the real engine): GameObject hierarchy, components, activation, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, inScene, keepOnLoad;
        // A prefab the stand-in cannot read: GetComponent adds what is asked and Find makes what is looked for.
        internal bool isPlaceholder;
        internal int placeholderDepth;
        readonly Transform tf;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            tf = new Transform { gameObject = this };
            components.Add(tf);
            if (scene) { inScene = true; Engine.roots.Add(this); }
        }

        public Transform transform => tf;
        /// <summary>
        /// Any string is kept as the tag in this stub, unlike Unity, which throws for a tag that is
        /// not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer in this stub, unlike Unity, which rejects a layer outside 0
        /// to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => inScene && !destroyed && ActiveInTree;
        internal bool ActiveInTree => activeSelfFlag && (tf.parent == null || tf.parent.gameObject.ActiveInTree);

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.ActiveChanged(this, was);
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var c in tf.children.ToArray())
                foreach (var g in c.gameObject.Subtree()) yield return g;
        }

        // Asset trees (prefab copies, placeholder children) join the scene here.
        internal void JoinScene()
        {
            foreach (var g in Subtree()) g.inScene = true;
            if (tf.parent == null && !Engine.roots.Contains(this)) Engine.roots.Add(this);
            if (activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => AddComponent(type, null);
        internal Component AddComponent(Type type, Action<Component> beforeAwake)
        {
            if (type == typeof(Transform)) return tf;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && GetComponentNoAdd(need) == null) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            beforeAwake?.Invoke(c);
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            if (c is Behaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        internal Component GetComponentNoAdd(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(Type type)
        {
            var c = GetComponentNoAdd(type);
            if (c == null && isPlaceholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                c = Placeholders.AddFilled(this, type);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        // Children searches look at active objects only unless includeInactive is set, as in Unity.
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        // A placeholder with no such component anywhere below answers as GetComponent<T>() does.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            return found == null && isPlaceholder ? GetComponent<T>() : found;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || ActiveInTree) Collect(includeInactive, list);
            return list.ToArray();
        }
        void Collect<T>(bool includeInactive, List<T> list)
        {
            list.AddRange(GetComponents<T>());
            foreach (var ch in tf.children)
                if (includeInactive || ch.gameObject.activeSelfFlag) ch.gameObject.Collect(includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = tf; t != null; t = t.parent)
                if (t.gameObject.ActiveInTree && t.gameObject.GetComponents<T>().FirstOrDefault() is T c) return c;
            return default;
        }

        // By name, or by "a/b" path (a leading "/" asks for a root), among active scene objects.
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool fromRoot = name.StartsWith("/");
            if (fromRoot) parts = parts.Skip(1).ToArray();
            foreach (var root in Engine.roots.ToArray())
                foreach (var go in root.Subtree())
                {
                    if (!go.activeInHierarchy) continue;
                    var t = go.transform;
                    int i = parts.Length - 1;
                    for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.parent;
                    if (i < 0 && (!fromRoot || t == null)) return go;
                }
            return null;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        // Every MonoBehaviour on an active object gets the message, enabled or not, as in Unity.
        bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && Engine.Message(mb, methodName, value, true)) any = true;
            return any;
        }
    }
}
