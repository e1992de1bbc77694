// Stand-in for Unity's audio, particles, animation, lights, renderers, rigidbodies and colliders.
// They only hold state: nothing is drawn, played or simulated, and bodies do not move by themselves.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The channels and stream arguments are ignored, and no sample data is kept; only the
            // name and the length in seconds are stored.
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        float speed = 5f;
        bool emitting = true;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        /// <summary>Writes go through to the system, as the engine's modules do.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public float startSpeed
            {
                get { return system.speed; }
                set { system.speed = value; }
            }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// Any name is accepted and stored here, unlike Unity, which only sets parameters that the
        /// controller defines.
        /// </summary>
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }

        internal override Component CloneTo(GameObject go)
        {
            Animator copy = (Animator)base.CloneTo(go);
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;
        public bool isKinematic;
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        /// <summary>
        /// A push away from the centre, lowered by upwardsModifier, falling off to 0 at the radius;
        /// an impulse changes velocity by force / mass.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0 && distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
            velocity = velocity + away.normalized * (explosionForce * falloff / mass);
        }
    }

    public class Collider : Behaviour
    {
        public Rigidbody attachedRigidbody
        {
            // This looks only on the collider's own object, unlike Unity, where the attached body
            // may sit on a parent object.
            get { return GetComponent<Rigidbody>(); }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public static class Physics
    {
        /// <summary>Enabled colliders whose object lies within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }
}
