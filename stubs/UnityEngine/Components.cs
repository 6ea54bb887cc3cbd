// Stand-in for the Unity engine's rendering, audio, physics and settings: plain state that the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float[] layerCullDistances = new float[32];
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
    }

    public class Terrain : Behaviour
    {
        public float detailObjectDistance = 80, detailObjectDensity = 1;
        public bool drawTreesAndFoliage = true;
    }

    public class LensFlare : Behaviour { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        /// <summary>The clip that it played last, for the host to hear.</summary>
        public AudioClip lastPlayed;

        /// <summary>
        /// Only records the clip; Unity plays it through the source, but this stub makes no sound.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) => lastPlayed = oneShot;

        /// <summary>
        /// isPlaying stays true here until Stop, whereas Unity clears it when a clip that does not
        /// loop ends.
        /// </summary>
        public void Play()
        {
            lastPlayed = clip;
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class MeshCollider : Collider { }

    /// <summary>A contact, made by the host and handed on with SendMessage.</summary>
    public class Collision
    {
        public Collision(GameObject other, Vector3 relativeVelocity = default)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Vector3 relativeVelocity { get; }
    }

    public enum ForceMode { Impulse }

    // A body of unit mass: an impulse changes its velocity by that much.
    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity, angularVelocity;
        bool sleeping;

        public void Sleep()
        {
            sleeping = true;
            velocity = angularVelocity = Vector3.zero;
        }

        public bool IsSleeping() => sleeping;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            sleeping = false;
            velocity += force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            sleeping = false;
            angularVelocity += torque;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public static class RenderSettings
    {
        public static bool fog;
    }
}
