// Stand-in for the Unity engine (not the real engine): placeholder prefabs for assets the stand-in cannot read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // A placeholder answers GetComponent<T>() (and GetComponentInChildren<T>() when nothing below has T) by adding T (with its serialized object fields filled by
    // blank placeholder children, as the editor's wiring would have; arrays and lists get a few) and transform.Find by making the child.
    internal static class Placeholders
    {
        const int FillDepth = 4;   // automatic fills nest at most this deep
        const int ArrayLength = 5;  // elements in a filled array or list field

        internal static GameObject Prefab(string name) => new GameObject(name, false) { isPlaceholder = true };

        internal static GameObject Child(GameObject parent, string name, int depth = 0)
        {
            var go = new GameObject(name, false) { isPlaceholder = true, placeholderDepth = depth };
            go.transform.AttachTo(parent.transform, -1);
            if (parent.inScene) go.JoinScene();
            return go;
        }

        internal static Component AddFilled(GameObject go, Type type) => go.AddComponent(type, c => Fill(c, go));

        const int Clips = 16;      // blank clips on a placeholder Animation, enumerated in order

        static void Fill(Component c, GameObject go)
        {
            if (c is Animation anim) anim.AddBlankClips(Clips);
            if (go.placeholderDepth >= FillDepth) return;
            foreach (var f in Object.UserFields(c.GetType()))
            {
                if (f.IsInitOnly || !(f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField)))) continue;
                var ft = f.FieldType;
                if (ft.IsArray && Wanted(ft.GetElementType()))
                {
                    if (f.GetValue(c) is Array old && old.Length > 0) continue;
                    var arr = Array.CreateInstance(ft.GetElementType(), ArrayLength);
                    for (int i = 0; i < ArrayLength; i++) arr.SetValue(Make(go, f.Name + i, ft.GetElementType()), i);
                    f.SetValue(c, arr);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Wanted(ft.GetGenericArguments()[0]))
                {
                    if (f.GetValue(c) is IList old && old.Count > 0) continue;
                    var list = (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < ArrayLength; i++) list.Add(Make(go, f.Name + i, ft.GetGenericArguments()[0]));
                    f.SetValue(c, list);
                }
                else if (Wanted(ft) && f.GetValue(c) == null)
                    f.SetValue(c, Make(go, f.Name, ft));
            }
        }
        static bool Wanted(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;
        static object Make(GameObject parent, string name, Type t)
        {
            // A field of the type of a game component that the object or a placeholder above it carries (a
            // part pointing back at its unit) is wired to that component, as in the prefab. Engine and UI
            // parts (a page's own grid under its list's grid) are the part's own.
            bool gameType = t.Assembly != typeof(GameObject).Assembly && t.Assembly.GetName().Name != "NGUI";
            for (var p = parent; gameType && t != typeof(GameObject) && p != null && p.isPlaceholder; p = p.transform.parent?.gameObject)
                if (p.GetComponentNoAdd(t) is Component own && own.GetType() == t) return own;
            GameObject child = null;
            foreach (var ch in parent.transform.children) if (ch.name == name && !ch.destroyed) { child = ch.gameObject; break; }
            if (child == null) child = Child(parent, name, parent.placeholderDepth + 1);
            return t == typeof(GameObject) ? (object)child : child.GetComponent(t);
        }
    }
}
