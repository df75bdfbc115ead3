// Stand-in for the game engine: built-in components that keep the state the game sets and reads (no rendering, physics or sound).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>
        /// Any prefix before the dot is accepted here; Unity matches only the short name or the
        /// full path with the real layer name.
        /// </summary>
        public bool IsName(string name) => state != null && (name == state || name.EndsWith("." + state));
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();
        [NonSerialized] string begun;

        string defaultName;
        // played when the Animator becomes enabled/active (or at once when set on an enabled one that plays nothing)
        public string defaultState
        {
            get => defaultName;
            set { defaultName = value; if (enabledState && currentState == null && value != null) Begin(value); }
        }
        public string currentState { get; private set; }
        public AnimatorCullingMode cullingMode { get; set; }

        public void AddEvent(string state, string function) => events.Add(new KeyValuePair<string, string>(state, function));

        public void Play(string stateName)
        {
            if (stateName != currentState) Begin(stateName);
        }
        /// <summary>
        /// Ignores layer and normalizedTime and always restarts the state; Unity plays on that
        /// layer from that normalized time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => Begin(stateName);

        void Begin(string state)
        {
            // a state played again before the animation step replaces the pending one, which never ran
            currentState = state;
            begun = state;
        }

        internal void Enabled()
        {
            currentState = begun = null;
            if (defaultName != null) Begin(defaultName);
        }

        // animation step of the frame: the events of the state that started (one played by an event starts next frame)
        internal void Step()
        {
            var s = begun;
            begun = null;
            if (s == null) return;
            foreach (var e in events.ToArray())
                if (e.Key == s && gameObject.IsLive) Engine.SendMessage(gameObject, e.Value);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = currentState };
        /// <summary>
        /// Accepts any name; Unity warns about a parameter the controller does not define.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing, paused;
        [NonSerialized] int playFrame;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        // clips are blank: a non-looping one ends with the frame it started in
        public bool isPlaying => playing && !paused && (loop || Time.frameCount == playFrame);
        public void Play() { playing = true; paused = false; playFrame = Time.frameCount; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        static List<Camera> all = new List<Camera>();
        float? aspectSet;
        internal Camera() { all.Add(this); }

        public static Camera main
        {
            get
            {
                foreach (var c in all)
                    if (!c.destroyed && c.gameObject != null && c.gameObject.IsLive && c.enabledState && c.gameObject.tag == "MainCamera")
                        return c;
                return null;
            }
        }

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH = position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), halfW = halfH * aspect;
            var local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Skybox : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);
        /// <summary>
        /// An unrotated box of size times lossyScale at the position; Unity's bounds enclose the
        /// rotated, offset shape.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parentT)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public struct ContactPoint2D
    {
        internal Vector2 n;
        public Vector2 normal => n;
    }

    public class Collision2D
    {
        readonly Collider2D other;
        readonly ContactPoint2D[] points;
        public Collision2D(Collider2D other, Vector2 normal)
        {
            this.other = other;
            // Holds exactly one contact; Unity can report several contact points for one
            // collision.
            points = new[] { new ContactPoint2D { n = normal } };
        }
        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
        public ContactPoint2D[] contacts => points;
    }

    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        /// <summary>
        /// Adds the force straight to velocity, ignoring mass, time step and mode; Unity divides by
        /// mass and, in Force mode, also scales by the time step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        public void AddForce(Vector2 force, ForceMode2D mode) => AddForce(force);
        /// <summary>
        /// Moves at once; Unity applies MovePosition in the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        internal Material Copy() => new Material
        {
            name = name,
            colors = new Dictionary<string, Color>(colors),
            floats = new Dictionary<string, float>(floats)
        };
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : new Color(0, 0, 0, 0);
        public void SetColor(string name, Color value) => colors[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// A unit square under lossyScale, ignoring rotation; Unity uses the world bounds of the
        /// actual mesh or sprite.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0f));
            }
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Color startColor = Color.white, endColor = Color.white;
        Vector3[] points = new Vector3[2];
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetVertexCount(int count) => Array.Resize(ref points, Math.Max(0, count));
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class ParticleSystem : Component
    {
        Vector3 shapeBox = new Vector3(1, 1, 1);
        Particle[] particles = new Particle[0];

        public Color startColor { get; set; } = Color.white;
        public float time { get; set; }
        public int maxParticles { get; set; } = 1000;
        public ShapeModule shape => new ShapeModule(this);

        internal bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Emit(int count)
        {
            int n = Math.Min(maxParticles, particles.Length + Math.Max(0, count));
            int old = particles.Length;
            Array.Resize(ref particles, n);
            // Particles start at the transform with lifetime 1 and never move or age here; Unity
            // emits them from the shape and simulates them.
            for (int i = old; i < n; i++) particles[i] = new Particle { position = transform.position, lifetime = 1f };
        }
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, this.particles.Length);
            Array.Copy(this.particles, particles, n);
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = new Particle[Math.Max(0, Math.Min(size, particles.Length))];
            Array.Copy(particles, this.particles, this.particles.Length);
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float lifetime { get; set; }
            public float rotation { get; set; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public Vector3 box { get => ps.shapeBox; set => ps.shapeBox = value; }
        }
    }
}
