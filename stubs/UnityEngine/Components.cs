// Stand-in for the Unity engine (not the real engine): renderers, camera, colliders, particles, as plain state.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public Material sharedMaterial { get; set; }
    }
    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class Camera : Behaviour
    {
        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera))) if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        /// <summary>
        /// Stays true until Stop is called. In Unity, a system that does not loop stops playing by
        /// itself once its particles are done.
        /// </summary>
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }
}
