// Stand-in for the Unity engine (not Unity itself): the scene, the objects' lifecycle, coroutines and the
// frame loop. A host program registers scene builders, loads scenes and runs frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int holding;

        public static int loadedScene { get; private set; }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep (prefabs stay, as assets), builds the
        /// scene without waking it, then wakes each active component in creation order.
        /// </summary>
        public static void LoadScene(int index)
        {
            // The load happens at once here, while Unity's SceneManager.LoadScene finishes it in
            // the next frame.
            if (!scenes.ContainsKey(index))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keep && !go.prefab)
                {
                    Destroy(go);
                }
            }
            loadedScene = index;
            holding++;
            try
            {
                scenes[index]();
            }
            finally
            {
                holding--;
            }
            foreach (Component c in components.ToArray())
            {
                Sync(c);
            }
        }

        /// <summary>
        /// Keeps the object and its children out of the scene: not found, woken or updated.
        /// Instantiate makes live copies of it.
        /// </summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (GameObject child in Tree(go))
            {
                child.prefab = true;
            }
            SyncTree(go);
        }

        /// <summary>
        /// The index-th object of the scene with the name (creation order), active or not.
        /// </summary>
        public static GameObject Find(string name, int index = 0)
        {
            List<GameObject> found = objects.FindAll(o => o.name == name && !o.prefab);
            return index < found.Count ? found[index] : null;
        }

        /// <summary>
        /// One frame: pending Starts, Update, coroutines, LateUpdate.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds;
            Time.unscaledDeltaTime = seconds;
            Time.currentTime += seconds;
            Time.time = (float)Time.currentTime;
            Component[] frame = components.ToArray();
            foreach (Component c in frame)
            {
                if (c.live && !c.started)
                {
                    c.started = true;
                    Call(c, "Start", new object[0]);
                }
            }
            // This stub's frame sends no FixedUpdate or OnGUI, both of which Unity's frame also
            // calls.
            Broadcast(frame, "Update");
            foreach (Coroutine routine in coroutines.ToArray())
            {
                if (!routine.done && Time.frameCount >= routine.resumeFrame && Time.currentTime + 1e-6 >= routine.resumeTime)
                {
                    Step(routine);
                }
            }
            coroutines.RemoveAll(r => r.done);
            Broadcast(frame, "LateUpdate");
        }

        static void Broadcast(Component[] frame, string message)
        {
            foreach (Component c in frame)
            {
                if (c.live && c.started)
                {
                    Call(c, message, new object[0]);
                }
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject> { root };
            foreach (Transform child in root.transform.children.ToArray())
            {
                tree.AddRange(Tree(child.gameObject));
            }
            return tree;
        }

        internal static void SyncTree(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    Sync(c);
                }
            }
        }

        /// <summary>
        /// Brings a component in step with its object: Awake once and OnEnable when it becomes active,
        /// OnDisable (and its coroutines stopped) when it stops being so. Nothing happens while a scene
        /// or a copy is being built.
        /// </summary>
        internal static void Sync(Component c)
        {
            if (holding > 0 || c.destroyed)
            {
                return;
            }
            bool active = !c.gameObject.prefab && c.gameObject.activeInHierarchy;
            bool enabled = active && (!(c is Behaviour) || ((Behaviour)c).enabled);
            if (active && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", new object[0]);
                Sync(c);
            }
            else if (enabled && !c.live)
            {
                c.live = true;
                Call(c, "OnEnable", new object[0]);
            }
            else if (!enabled && c.live)
            {
                c.live = false;
                Call(c, "OnDisable", new object[0]);
                if (!active)
                {
                    coroutines.ForEach(r => r.done |= r.owner == c);
                }
            }
        }

        /// <summary>
        /// Removal happens at once, as with Unity's DestroyImmediate, whereas Unity's Destroy waits
        /// until the end of the frame.
        /// </summary>
        internal static void Destroy(GameObject root)
        {
            if (!root)
            {
                return;
            }
            if (root.transform.parent != null)
            {
                root.transform.parent.children.Remove(root.transform);
            }
            foreach (GameObject go in Tree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    Destroy(c);
                }
                go.destroyed = true;
                objects.Remove(go);
            }
        }

        internal static void Destroy(Component c)
        {
            if (c.live)
            {
                c.live = false;
                Call(c, "OnDisable", new object[0]);
            }
            if (c.awoken)
            {
                Call(c, "OnDestroy", new object[0]);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            components.Remove(c);
            coroutines.ForEach(r => r.done |= r.owner == c);
        }

        /// <summary>
        /// Calls a message method by name, whatever its access, the most derived one first. The engine
        /// logs an exception from a script and goes on.
        /// </summary>
        internal static void Call(Component c, string name, object[] args)
        {
            MethodInfo method = Method(c.GetType(), name, args.Length);
            if (method == null || c.destroyed)
            {
                return;
            }
            try
            {
                ParameterInfo[] parameters = method.GetParameters();
                for (int i = 0; i < args.Length; i++)
                {
                    args[i] = Convert.ChangeType(args[i], parameters[i].ParameterType);
                }
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static MethodInfo Method(Type type, string name, int count)
        {
            string key = type.FullName + "." + name + "/" + count;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == count)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs a coroutine to its next yield. A yielded IEnumerator runs nested to its end first; null,
        /// a number and WaitForFixedUpdate resume next frame, WaitForSeconds once its time has come.
        /// </summary>
        static void Step(Coroutine coroutine)
        {
            while (coroutine.stack.Count > 0 && !coroutine.done)
            {
                IEnumerator top = coroutine.stack.Peek();
                if (!top.MoveNext())
                {
                    coroutine.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    coroutine.stack.Push((IEnumerator)top.Current);
                    continue;
                }
                // A yielded Coroutine is only a one-frame wait here, while Unity resumes the
                // caller once that coroutine has ended.
                WaitForSeconds wait = top.Current as WaitForSeconds;
                coroutine.resumeFrame = Time.frameCount + 1;
                coroutine.resumeTime = Time.currentTime + (wait != null ? wait.seconds : 0);
                return;
            }
            coroutine.done = true;
        }

        /// <summary>
        /// Copies the object's whole tree with its components; fields that point into the copied tree
        /// point at the copies, the rest keep their target. The copy wakes once it is in place.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            GameObject source = original is Component ? ((Component)(Object)original).gameObject : original as GameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            holding++;
            try
            {
                GameObject copy = CloneTree(source, copies);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in copies)
                {
                    CopyFields(pair.Key, pair.Value, copies);
                }
                copy.transform.SetParent(parent);
                if (place != null)
                {
                    place(copy.transform);
                }
                return (T)copies[original];
            }
            finally
            {
                holding--;
                foreach (Object o in copies.Values)
                {
                    if (o is Component)
                    {
                        Sync((Component)o);
                    }
                }
            }
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copies[source] = copy;
            copy.SetActive(source.activeSelf);
            foreach (Component c in source.components)
            {
                copies[c] = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// What the engine serializes: public and [SerializeField] fields, not delegates.
        /// </summary>
        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Field types are not checked. A readonly field, a public dictionary, or an
                    // object whose class lacks [Serializable] counts here, though Unity's
                    // serializer skips all of these.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        fields.Add(f);
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// As the engine's serializer does, a new component's fields of [Serializable] classes are never null.
        /// </summary>
        internal static void FillSerializable(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type type = f.FieldType;
                if (f.GetValue(c) == null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !type.IsArray && !type.IsGenericType && type != typeof(string))
                {
                    f.SetValue(c, Activator.CreateInstance(type));
                }
            }
        }

        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(copy, Remap(f.GetValue(source), copies));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            Object target = value as Object;
            if (!ReferenceEquals(target, null))
            {
                Object copy;
                return copies.TryGetValue(target, out copy) ? copy : target;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; array.Rank == 1 && i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), copies), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, copies));
                }
                return copy;
            }
            // Anything else, including a [Serializable] class instance or a dictionary, keeps the
            // same reference, so the original and the copy share it, where Unity's Instantiate
            // gives the copy its own.
            return value;
        }
    }
}
