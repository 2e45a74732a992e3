// Stand-in for the Unity engine: objects, components, transforms and the message calls the game's
// scripts make. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        /// <summary>
        /// Only null gives false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        /// <summary>Clones the object, its components' field values and its children into the scene.</summary>
        public static GameObject Instantiate(GameObject original) => original.Clone(null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !isPrefab && (transform.parent == null || transform.parent.gameObject.inScene);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        /// <summary>Calls the named method, public or not, on each script of an active object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour mb in Engine.Scripts(this))
                    received |= mb.Call(methodName);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Engine.FindActive(go => go.name == name);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.FindActive(go => go.tag == tag);

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components)
                if (!(c is Transform)) copy.components.Add(c.CloneFor(copy));
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal virtual Component CloneFor(GameObject owner)
        {
            // A shallow copy: fields that refer to objects inside the copied hierarchy still point
            // at the original's objects, whereas Unity's Instantiate remaps such references to the
            // new copies.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; (this as MonoBehaviour)?.Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool ready, awoken, live, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);

        /// <summary>Awake once the object is first active, then OnEnable/OnDisable as it goes live or not.</summary>
        internal void Refresh()
        {
            if (!ready || !gameObject.inScene) return;
            bool active = gameObject.activeInHierarchy;
            if (!awoken)
            {
                if (!active) return;
                awoken = true;
                Call("Awake");
            }
            bool wanted = enabled && active;
            if (wanted != live)
            {
                live = wanted;
                Call(live ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>Calls a method of this script by name; an exception is logged, as Unity does.</summary>
        internal bool Call(string methodName, params object[] args)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
                methods[(type, methodName)] = method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            try
            {
                method.Invoke(this, method.GetParameters().Length == args.Length ? args : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + methodName + ")");
            }
            return true;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.ready = copy.awoken = copy.live = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
