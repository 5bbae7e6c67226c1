// Stand-in for Unity's built-in components (UnityEngine): Rigidbody, colliders, joints, renderers, Camera, Light, audio, ParticleSystem; they hold their values, nothing is simulated or drawn.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    // What the physics engine reports to OnCollisionEnter (built by the example's `collide` command).
    public class Collision
    {
        public Vector3 relativeVelocity { get; set; }
        public Collider collider { get; set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : engOther; } }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        internal GameObject engOther;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }
    public class ConfigurableJoint : Joint { }

    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool ownMaterial;
        // Like Unity, the first use of material gives this renderer its own copy of the shared one.
        public Material material
        {
            get { if (!ownMaterial) { shared = shared == null ? new Material((Shader)null) : new Material(shared); ownMaterial = true; } return shared; }
            set { shared = value; ownMaterial = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }

    public enum LightShadows { None, Soft = 2 }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public LightShadows shadows { get; set; }
    }

    public class AudioListener : Behaviour { }

    // Holds its settings; Emit only counts particles.
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public int particleCount { get; private set; }
        public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color) { particleCount++; }
        public void Clear() { particleCount = 0; }
    }
}
