// Stand-in for the iTween tweening library (no package serves it): MoveTo moves an object over the frame
// loop and Stop ends the moves on an object; only the members the game calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutCubic }

    Vector3 from, to;
    float duration, elapsed;
    bool isLocal, easeOut;

    // Name/value pairs; names are matched without regard to case.
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Moves to the given "x", "y", "z" (the others kept) over "time" seconds, in local space with "isLocal".
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.isLocal = args["isLocal"] is bool local && local;
        tween.easeOut = args["easeType"] is EaseType;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.from = tween.Position;
        var end = tween.from;
        if (args.ContainsKey("x")) end.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) end.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) end.z = Convert.ToSingle(args["z"]);
        tween.to = end;
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    Vector3 Position
    {
        get { return isLocal ? transform.localPosition : transform.position; }
        set { if (isLocal) transform.localPosition = value; else transform.position = value; }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        float eased = easeOut ? 1f - (1f - t) * (1f - t) * (1f - t) : t;
        Position = from + (to - from) * eased;
        if (t >= 1f) Destroy(this);
    }
}
