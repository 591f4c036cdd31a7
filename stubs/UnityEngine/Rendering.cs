// Stand-in for the Unity engine: plain rendering, camera, sound, animation and particles. Nothing
// is drawn or heard; the values are kept and the time-based parts follow the clock.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A named blank placeholder with a size in world units.</summary>
    public class Sprite : Object
    {
        /// <summary>Not Unity: the host makes placeholder sprites.</summary>
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }

        public Bounds bounds { get; private set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>True while enabled, active and inside the main camera's view.</summary>
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                return enabled && gameObject.activeInHierarchy && cam != null && cam.ViewBounds.Intersects2D(bounds);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.lossyScale, size = sprite.bounds.size;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    /// <summary>Orthographic, on a fixed 800x480 screen.</summary>
    public class Camera : Behaviour
    {
        internal const float ScreenWidth = 800f;
        internal const float ScreenHeight = 480f;

        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                return Engine.SceneObjects(true).Where(o => o.tag == "MainCamera")
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float UnitsPerPixel { get { return orthographicSize * 2f / ScreenHeight; } }

        internal Bounds ViewBounds
        {
            get { return new Bounds(transform.position, new Vector3(ScreenWidth * UnitsPerPixel, ScreenHeight * UnitsPerPixel, 0)); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x - ScreenWidth / 2) * UnitsPerPixel,
                               cam.y + (position.y - ScreenHeight / 2) * UnitsPerPixel,
                               cam.z + position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * ScreenWidth, position.y * ScreenHeight, position.z));
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Emit(int count) { }
    }

    public struct ParticleCollisionEvent { }

    /// <summary>Particle collisions are not made, so there are never any events.</summary>
    public static class ParticlePhysicsExtensions
    {
        public static int GetSafeCollisionEventSize(this ParticleSystem ps) { return 0; }
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, ParticleCollisionEvent[] collisionEvents) { return 0; }
    }

    public class Animation : Behaviour { }

    /// <summary>
    /// Keeps its parameters and state. The host may give a state or trigger an event: the clip's
    /// length after the state plays or the trigger is set, the named message goes to the object,
    /// as an animation event would. The state named "" plays when the animator is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<(string state, float length, string message)> events = new List<(string, float, string)>();

        public float speed { get; set; } = 1f;

        /// <summary>Not Unity: the host gives a state or trigger an animation event.</summary>
        public void AddEvent(string stateOrTrigger, float clipLength, string message)
        {
            events.Add((stateOrTrigger, clipLength, message));
        }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Enter(name);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Enter(stateName);
        }

        void Enter(string name)
        {
            foreach (var e in events.Where(e => e.state == name))
            {
                Engine.Schedule(this, e.length / Math.Max(speed, 0.0001f), -1, () =>
                {
                    if (enabled) Engine.SendToObject(gameObject, e.message);
                });
            }
        }

        void OnEnable() { Enter(string.Empty); }
    }

    public class AudioClip : Object
    {
        /// <summary>Not Unity: the host makes silent clips of a length.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    /// <summary>Plays nothing: isPlaying is true from Play until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        float _startedAt = float.NegativeInfinity;
        float _volume = 1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool mute { get; set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get { return clip != null && (loop ? _startedAt > float.NegativeInfinity : Time.unscaledTime < _startedAt + clip.length); }
        }

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            _startedAt = Time.unscaledTime;
        }

        public void Stop() { _startedAt = float.NegativeInfinity; }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }
    }

    public class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
