// Stand-in for the Unity engine's built-in components: camera, renderer (no drawing), physics
// bodies (not simulated: they hold what the scripts set), particles and the audio device (it
// prints what it plays).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Orthographic, one world unit a pixel, centred on the camera.
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + p.x - Screen.width / 2f, c.y + p.y - Screen.height / 2f, c.z), new Vector3(0, 0, 1));
        }
    }

    public class Texture : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public class Material
    {
        public Texture mainTexture;
        public Shader shader;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    [Flags]
    public enum RigidbodyConstraints { FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque;
    }

    public class FixedJoint : Component
    {
        float _breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
        // A joint set to break at no force breaks: Unity removes it.
        public float breakForce
        {
            get { return _breakForce; }
            set { _breakForce = value; if (value <= 0) Destroy(this); }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public Collision(GameObject other) { gameObject = other; }
    }

    public class ParticleEmitter : Component
    {
        public float minEmission, maxEmission;
        public bool emit;
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    // The audio device: Play and Stop print the clip's name; a source not looping stops by itself
    // after its clip's length.
    public class AudioSource : Behaviour, IAdvance
    {
        public AudioClip clip;
        public bool loop;
        float played;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; played = 0; World.Out.WriteLine("sound play " + clip.name); }
        public void Stop() { isPlaying = false; World.Out.WriteLine("sound stop " + clip.name); }

        void IAdvance.Advance(float dt)
        {
            if (!isPlaying || loop) return;
            played += dt;
            if (played >= clip.length) isPlaying = false;
        }
    }
}
