// Stand-in for the Unity engine (UnityEngine): the object model. Object (fake null once destroyed, implicit bool,
// Instantiate, deferred Destroy), GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform and
// RectTransform, written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] internal readonly int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => id;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>
        /// A destroyed object equals null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, position, rotation);

        /// <summary>
        /// Removes the object at the end of the frame, or t seconds (scaled time) from now.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.now + t));

        /// <summary>
        /// Every live component of type T in the running scene's active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are collected, so FindObjectsOfType<GameObject>() gives an empty
            // array here, while Unity returns every active GameObject.
            var found = new List<T>();
            foreach (var g in Engine.SceneObjects())
            {
                foreach (var c in g.components.ToArray())
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Copies the whole hierarchy with its components, pointing references inside it at the copies.
        /// </summary>
        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.parentT = parent;
                parent.children.Add(copy.transform);
            }
            else
            {
                Engine.roots.Add(copy);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            // The copy's scripts get Awake but never OnEnable, whereas Unity sends both before
            // Instantiate returns.
            Engine.Wake(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType(), true));
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (c != source.transform)
                {
                    map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                }
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentT = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Engine components copy their whole state; scripts copy their serialized fields (public or SerializeField).
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                bool engine = type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace.StartsWith("Cinemachine"));
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a [Serializable] class or a public
            // Dictionary, is shared by the original and the copy. Unity instead gives the copy its
            // own instance of a serializable class, and leaves a field it does not serialize, such
            // as a Dictionary, at the copy's own initial value.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal bool prefab;
        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// A new object in the running scene; typeof(RectTransform) among the types gives it a RectTransform.
        /// </summary>
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            Engine.roots.Add(this);
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = (Transform)Attach(transform);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal Component Attach(Component component)
        {
            component.go = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            // Only Awake is sent here, whereas Unity also sends OnEnable to a script added to an
            // active object.
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Awake(behaviour);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            if (!value)
            {
                foreach (var b in GetComponentsInChildren<MonoBehaviour>())
                {
                    Engine.Disable(b);
                }
            }
            // Activating sends no OnEnable, and Wake only awakes scripts that were never awoken
            // before; Unity sends OnEnable to every enabled script that becomes active.
            active = value;
            Engine.Wake(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy)
            {
                foreach (var g in Engine.Tree(this, true))
                {
                    foreach (var c in g.components)
                    {
                        if (c is T t && !c.destroyed)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Calls the named method on every script of this object, as an animation event or a button does.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // Scripts are called even when the object is inactive, and a name that no script
            // declares is ignored without a word. Unity sends no messages to inactive objects and,
            // by default, logs an error when nothing receives one.
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Engine.Send(c, methodName);
                }
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public override string name
        {
            get { return go?.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string tag) => go.CompareTag(tag);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance is only constructed: no Awake or OnEnable is sent, unlike Unity.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null)
                {
                    localPosition = value;
                    return;
                }
                var local = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
                var s = parentT.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        /// <summary>
        /// Moves this object under parent (null: to the scene's top level), keeping its world position and rotation.
        /// </summary>
        public void SetParent(Transform parent)
        {
            var p = position;
            var r = rotation;
            if (parentT != null)
            {
                parentT.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(go);
            }
            parentT = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                Engine.roots.Add(go);
            }
            // Only world position and rotation are restored. localScale is kept as it was, so the
            // world scale changes under a scaled parent, whereas Unity also adjusts localScale to
            // keep the world scale.
            position = p;
            rotation = r;
            Engine.Wake(go);
        }

        /// <summary>
        /// A direct child by name, or a path of names joined by '/'.
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            var q = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
        }
    }

    /// <summary>
    /// A UI transform: it covers sizeDelta around its position, in screen space.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // Read and written as localPosition, ignoring anchors and pivot; in Unity the two
            // agree only for some anchor and pivot settings.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal bool Contains(Vector2 point)
        {
            var p = position;
            return Math.Abs(point.x - p.x) <= sizeDelta.x / 2 && Math.Abs(point.y - p.y) <= sizeDelta.y / 2;
        }
    }
}
