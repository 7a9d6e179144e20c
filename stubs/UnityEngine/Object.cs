// Stand-in for the Unity engine (not Unity itself): objects, components and their hierarchy, as the scripts
// and the example host use them. Engine.cs runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in memory: objects register with Engine as they are created,
    /// components hang off their GameObject, and activity, lookups and messages walk the Transform
    /// tree.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// A destroyed object reads as null, as in the engine.
        /// </summary>
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Clone(original, parent, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, t => { t.position = position; t.rotation = rotation; });
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject)
            {
                Engine.Destroy((GameObject)obj);
            }
            else if (obj is Component && obj)
            {
                Engine.Destroy((Component)obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

        /// <summary>
        /// The first enabled component of the type on an active object of the scene, in creation order.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.components)
            {
                if (type.IsInstanceOfType(c) && !c.gameObject.prefab && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled))
                {
                    return c;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started, live;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Engine.Sync(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab, keep;
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform)Attach(new RectTransform());
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            Engine.FillSerializable(component);
            Engine.Sync(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return c as T;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// This object first, then its children depth first; inactive objects only when asked.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Tree(this))
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T)
                        {
                            found.Add(c as T);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.SyncTree(this);
        }

        /// <summary>
        /// Calls the method on every component of this object and its active children.
        /// </summary>
        public void BroadcastMessage(string methodName)
        {
            foreach (GameObject go in Engine.Tree(this))
            {
                if (go.activeInHierarchy)
                {
                    go.SendMessage(methodName);
                }
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                Engine.Call(c, methodName, value == null ? new object[0] : new object[] { value });
            }
        }
    }

    public class Transform : Component
    {
        [SerializeField]
        Vector3 worldPosition;
        [SerializeField]
        Quaternion worldRotation = Quaternion.identity;
        [SerializeField]
        Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position { get { return worldPosition; } set { worldPosition = value; } }
        public Quaternion rotation { get { return worldRotation; } set { worldRotation = value; } }
        /// <summary>
        /// localRotation reads and writes the same rotation as rotation, unlike Unity, where
        /// localRotation is relative to the parent.
        /// </summary>
        public Quaternion localRotation { get { return worldRotation; } set { worldRotation = value; } }
        public Vector3 eulerAngles { get { return worldRotation.eulerAngles; } set { worldRotation = Quaternion.Euler(value); } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 forward { get { return worldRotation * Vector3.forward; } }
        public Vector3 up { get { return worldRotation * Vector3.up; } }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public void SetParent(Transform newParent)
        {
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent.children.Add(this);
            }
            Engine.SyncTree(gameObject);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// This uses only this object's own rotation, scale and position, unlike Unity, which also
        /// applies every parent's transform.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            return worldRotation * new Vector3(point.x * scale.x, point.y * scale.y, point.z * scale.z) + worldPosition;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(worldRotation) * (point - worldPosition);
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public void LookAt(Transform target, Vector3 worldUp) { worldRotation = Quaternion.LookRotation(target.position - worldPosition, worldUp); }
        public void LookAt(Transform target) { LookAt(target, Vector3.up); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;
    }
}
