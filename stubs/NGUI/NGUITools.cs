// Stand-in for the NGUI UI library (not the real library): NGUIText (text settings) and NGUITools
// (helpers for building and finding UI objects).
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class NGUITools
{
    /// <summary>A new empty child object.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>A copy of the prefab, placed under the parent at its origin with scale one.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        var t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>A box collider sized to the widget on the object.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        var box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        var w = Existing<UIWidget>(go.transform);
        if (w != null) box.size = new Vector3(w.width, w.height, 0f);
        return box;
    }

    public static T FindInParents<T>(GameObject go) where T : Component => go == null ? null : FindInParents<T>(go.transform);

    /// <summary>The first T on this object or above it.</summary>
    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            var c = Existing<T>(t);
            if (c != null) return c;
        }
        return null;
    }

    // The component if the object has one. Unlike GetComponent, this never adds one to a placeholder
    // prefab object.
    internal static T Existing<T>(Component c) where T : Component
    {
        var all = c.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }

    /// <summary>The UIRoot's object above this one, or the topmost object.</summary>
    public static GameObject GetRoot(GameObject go)
    {
        if (go == null) return null;
        var root = FindInParents<UIRoot>(go);
        if (root != null) return root.gameObject;
        var t = go.transform;
        while (t.parent != null) t = t.parent;
        return t.gameObject;
    }

}
