// Stand-in for the Unity engine (not Unity's code): the object model. Objects, GameObjects,
// components and the transform hierarchy, with Unity's fake null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        internal void NewId() { id = ++lastId; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Player.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = obj is Component c ? c.transform : ((GameObject)obj).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, t => { t.position = position; t.rotation = rotation; });
        }

        static T Instantiate<T>(T original, Action<Transform> place) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(map, null);
            foreach (Object made in map.Values) made.RemapReferences(map);
            if (place != null) place(copy.transform);
            copy.AwakeInHierarchy();
            return (T)map[original];
        }

        internal virtual void RemapReferences(Dictionary<Object, Object> map) { }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        /// <summary>The array's element type is the asked type, as in Unity.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Player.objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                found.AddRange(go.components.Where(type.IsInstanceOfType));
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        bool active = true;
        /// <summary>
        /// Any string is accepted here; Unity throws for a tag that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
            Player.objects.Add(this);
            Player.changes++;
        }

        GameObject(string name) { this.name = name; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only Awake is sent on activation here; Unity also sends OnEnable, and OnDisable on
            // deactivation.
            active = value;
            Player.changes++;
            if (activeInHierarchy) AwakeInHierarchy();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // Unity's serializer gives serialized string fields "" rather than null.
            foreach (FieldInfo f in Component.Fields(type))
                if (f.FieldType == typeof(string) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                    f.SetValue(c, "");
            components.Add(c);
            Player.changes++;
            if (!Player.building && !isAsset && activeInHierarchy) Player.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Player.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here; Unity throws for it.
            return Player.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal void AwakeInHierarchy()
        {
            if (isAsset || !activeInHierarchy) return;
            foreach (Component c in components.ToArray()) Player.Awake(c);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.AwakeInHierarchy();
        }

        internal GameObject Clone(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(parent != null ? name : name + "(Clone)") { tag = tag, active = active };
            map[this] = copy;
            foreach (Component c in components)
            {
                Component cc = c.Copy(copy);
                map[c] = cc;
                copy.components.Add(cc);
                if (c is Transform t) copy.transform = (Transform)cc;
            }
            copy.transform.parent = parent;
            copy.transform.children = new List<Transform>();
            Player.objects.Add(copy);
            Player.changes++;
            foreach (Transform child in transform.children)
                copy.transform.children.Add(child.gameObject.Clone(map, copy.transform).transform);
            return copy;
        }

        internal void MarkAsset()
        {
            isAsset = true;
            Player.objects.Remove(this);
            Player.changes++;
            foreach (Transform child in transform.children) child.gameObject.MarkAsset();
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal virtual Component Copy(GameObject owner)
        {
            // A shallow copy: every field, serialized or not, keeps its value, and lists and
            // arrays are shared with the original; Unity's copy takes only serialized fields and
            // gets its own collections.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.NewId();
            c.awoken = false;
            c.destroyed = false;
            if (c is MonoBehaviour m) m.started = false;
            return c;
        }

        /// <summary>Fields that point into the copied hierarchy point into the copy, as in Unity.</summary>
        internal override void RemapReferences(Dictionary<Object, Object> map)
        {
            if (this is Transform) return;
            foreach (FieldInfo f in Fields(GetType()))
                if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(this) is Object o && map.TryGetValue(o, out Object copy))
                    f.SetValue(this, copy);
        }

        /// <summary>The instance fields of a component type and of its bases, private ones too.</summary>
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here; Unity's setter sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// Plain world values: changing a parent leaves its children's values unchanged, unlike
        /// Unity, where children follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public int childCount { get { return children.Count; } }

        public int GetChildCount() { return children.Count; }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        /// <summary>Places the rect inset from the parent's edge with the given size (x for Left and Right).</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool horizontal = edge == Edge.Left || edge == Edge.Right;
            // Centres on the rect as if its pivot were 0.5 (Left, inset 10, size 40 gives x 30);
            // Unity uses the rect's pivot and also moves its anchors to that edge.
            float centre = (edge == Edge.Left || edge == Edge.Bottom ? 1 : -1) * (inset + size / 2);
            if (horizontal) { anchoredPosition.x = centre; sizeDelta.x = size; }
            else { anchoredPosition.y = centre; sizeDelta.y = size; }
        }
    }
}
