// Stand-in for the Unity engine (not Unity's code): renderers, art, 2D physics, the camera, the
// animator and audio. Nothing is drawn or played to a device: what would be seen or heard is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        /// <summary>The colour of the first pixel, the one that the game's fades set.</summary>
        public Color color;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public void SetPixel(int x, int y, Color color) { if (x == 0 && y == 0) this.color = color; }

        public void Apply() { }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        static CircleCollider2D[] colliders;
        static int seen = -1;

        /// <summary>The circle colliders of live, active objects that the circle touches.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            if (seen != Player.changes)
            {
                colliders = Object.FindObjectsOfType<CircleCollider2D>();
                seen = Player.changes;
            }
            return colliders.Where(c => c.enabled && c.transform.position.z >= minDepth && c.transform.position.z <= maxDepth
                && Vector2.Distance(c.transform.position, point) <= c.radius + radius).ToArray();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point) { return OverlapCircleAll(point, 0); }
    }

    /// <summary>An orthographic camera; orthographicSize is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(transform.position.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                transform.position.y + (position.y / Screen.height * 2 - 1) * orthographicSize, transform.position.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(((position.x - transform.position.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((position.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height, position.z - transform.position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    /// <summary>
    /// The plain controller that a prefab gives its Animator: states with a tag, a length and the
    /// bool parameter that holds the animator in them. The first state is the default one.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string name, string tag, float length, string heldBy)> states = new List<(string, string, float, string)>();

        public RuntimeAnimatorController State(string name, string tag = "", float length = 0, string heldBy = null)
        {
            states.Add((name, tag, length, heldBy));
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string tag;

        public float length { get; internal set; }

        public bool IsTag(string tag) { return this.tag == tag; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string played;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void SetTrigger(string name) { parameters[name] = true; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { played = stateName; }

        /// <summary>A state held by a true bool parameter, else the one last played, else the first.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            var states = runtimeAnimatorController != null ? runtimeAnimatorController.states : new List<(string name, string tag, float length, string heldBy)>();
            var state = states.FirstOrDefault(s => s.heldBy != null && GetBool(s.heldBy));
            if (state.name == null) state = states.FirstOrDefault(s => s.name == played);
            if (state.name == null) state = states.FirstOrDefault();
            return new AnimatorStateInfo { tag = state.tag, length = state.length };
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (Animator)base.Copy(owner);
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>Keeps what it would play: its clip while playing, and the last clip played once.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool playOnAwake = true;
        public AudioClip lastOneShot;

        bool playing;
        float started;

        /// <summary>A clip that does not loop ends after its length.</summary>
        public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeSinceStartup - started < clip.length); } }

        public void Play() { playing = true; started = Time.realtimeSinceStartup; }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Assets by path: the host adds prefabs (kept out of the scene) and placeholder art.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

        public static void Add(string path, params Object[] objects)
        {
            foreach (Object o in objects)
            {
                o.name = o is GameObject ? o.name : path;
                if (o is GameObject go) go.MarkAsset();
            }
            assets[path] = objects.ToList();
        }

        internal static void Reset() { assets.Clear(); }

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out List<Object> found) ? found.OfType<T>().FirstOrDefault() : null;
        }

        public static Object Load(string path) { return Load<Object>(path); }
    }
}
