// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject, the yield instructions and the script attributes.
// The rules of life (Awake, OnEnable, Start, finds, destroys) are Unity's; EngineHost runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                EngineHost.destroys.Add((obj, Time.time + t));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // The root of a child's hierarchy is marked here, whereas Unity keeps only root
            // objects and ignores a child passed to it, with a warning.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject is copied: a component original gives null here, where Unity
            // copies that component's object and returns the copy's matching component.
            GameObject source = original as GameObject;
            return EngineHost.Copy(source, source.transform.position, source.transform.rotation) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return EngineHost.Copy(original as GameObject, position, rotation) as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.ActiveObjects().SelectMany(go => go.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool isAsset;
        private bool active = true;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            components.Add(new Transform { gameObject = this });
            if (!asset)
            {
                EngineHost.objects.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(c => require.m_Type0.IsInstanceOfType(c)))
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!EngineHost.building && !isAsset && activeInHierarchy)
            {
                EngineHost.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            return activeInHierarchy ? EngineHost.Hierarchy(this).Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray() : new T[0];
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            if (EngineHost.building || isAsset)
            {
                return;
            }
            if (!wasActive && activeInHierarchy)
            {
                EngineHost.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                EngineHost.Deactivate(this);
            }
        }

        /// <summary>
        /// Only the whole name is matched; Unity reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.ActiveObjects().FirstOrDefault(go => go.name == name);

        /// <summary>
        /// A tag that no object has gives null, and so does one the project never defined, where
        /// Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.ActiveObjects().FirstOrDefault(go => go.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.ActiveObjects().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        internal Component Clone()
        {
            Component clone = (Component)MemberwiseClone();
            clone.destroyed = false;
            if (clone is Behaviour behaviour)
            {
                behaviour.awoken = false;
                behaviour.started = false;
                behaviour.live = false;
            }
            return clone;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken;
        internal bool started;
        internal bool live;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour script && awoken && gameObject.activeInHierarchy)
                {
                    EngineHost.SetLive(script, value);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        /// <summary>
        /// As in Unity, stops only coroutines started by their method's name; the scripts start
        /// theirs from an IEnumerator, which this leaves running.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // A child's position is just the parent's position plus localPosition, ignoring the
            // parent's rotation and scale, which Unity's transform applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation.eulerAngles = value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current?.children.FirstOrDefault(child => child.name == part);
            }
            return current;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation.eulerAngles = rotation.eulerAngles + eulers;
        }

        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the z part of the axis is used, as a turn in the x-y plane; Unity rotates about
            // the full axis.
            float radians = axis.z * angle * (float)Math.PI / 180f;
            Vector3 offset = position - point;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            position = point + new Vector3(offset.x * cos - offset.y * sin, offset.x * sin + offset.y * cos, offset.z);
            Rotate(axis * angle);
        }

        /// <summary>
        /// Moves along the object's own axes, as Unity's Space.Self does.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            // Only the z angle turns the step, as in 2D; x and y rotations are ignored, unlike
            // Unity.
            float radians = rotation.eulerAngles.z * (float)Math.PI / 180f;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            position = position + new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool atEndOfFrame;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
