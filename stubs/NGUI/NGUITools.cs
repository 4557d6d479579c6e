// Stand-in for the NGUI UI library (not the real library): NGUIText (text settings) and NGUITools
// (helpers for building and finding UI objects).
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right }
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
        go.layer = parent.layer;
        var t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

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
}
