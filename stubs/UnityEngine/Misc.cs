// Stand-in for the Unity engine (not the real engine): Input, Screen, FontStyle, AnimationCurve, UnityAction.

namespace UnityEngine
{
    // No device: fixed values.
    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real screen or window size, which can change; here the width and
        /// height are fixed.
        /// </summary>
        public static int width => 640;
        public static int height => 1136;
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
    }

    // Hermite curve through its keys, as Unity evaluates one.
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (t > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt
                     + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
