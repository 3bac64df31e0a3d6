// Stand-in for the Unity engine: the built-in components and assets the scripts use.
// Textures and clips are blank placeholders; nothing is drawn or heard.
namespace UnityEngine
{
    // A non-kinematic body moves by its velocity each frame; no gravity, no collisions.
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;

        /// <summary>
        /// Every ForceMode acts here as a velocity change, with no mass or time step applied, and
        /// AddTorque does the same; Unity instead scales Force by time and mass, Acceleration by
        /// time only and Impulse by mass only.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity = velocity + force; }
        public void AddTorque(float x, float y, float z, ForceMode mode) { if (!isKinematic) angularVelocity = angularVelocity + new Vector3(x, y, z); }

        internal void Move()
        {
            if (isKinematic) return;
            transform.position = transform.position + velocity * Time.deltaTime;
            transform.eulerAngles = transform.eulerAngles + angularVelocity * (Time.deltaTime * 57.29578f);
        }
    }

    public class Collider : Component { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public sealed class ParticleRenderer : Renderer { }

    public sealed class ParticleEmitter : Component
    {
        public bool emit = true;
        public int particleCount;
        public void Emit() { particleCount++; }
    }

    public sealed class GUIText : Behaviour
    {
        public string text = "";
        public Material material = new Material();
    }

    public sealed class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class AudioClip : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class GUISkin : Object { }

    public sealed class Camera : Behaviour
    {
        // The first live, enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.Components<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public sealed class Terrain : Component
    {
        public float heightmapPixelError = 5, basemapDistance = 1000, treeDistance = 2000, treeBillboardDistance = 50;
        public int treeMaximumFullLODCount = 50;

        // The first live terrain, from the moment it is added.
        public static Terrain activeTerrain
        {
            get
            {
                foreach (GameObject go in Host.Live())
                    if (go.GetComponent(typeof(Terrain)) is Terrain t) return t;
                return null;
            }
        }
    }
}
