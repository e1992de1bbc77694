// Stand-in for the engine's player loop, and the host's part that is not Unity's API: register the
// build's scenes, build objects, make prefabs, run frames, send input and set the persistent data
// folder. Scripts' messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy) are found by name, private ones too, and called as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Host
    {
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int activeScene;
        internal static int? pendingScene;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static List<GameObject> built;
        static bool makingPrefab;
        static int frameCount;
        static string dataPath = Path.Combine(Path.GetTempPath(), "unity-standin");

        /// <summary>Application.persistentDataPath; the folder is made when it is asked for.</summary>
        public static string PersistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static string LastOpenedURL { get; internal set; }

        /// <summary>What EventSystem.current.IsPointerOverGameObject answers.</summary>
        public static bool PointerOverUI { get; set; }

        /// <summary>Adds a scene to the build: its index is the order of the calls.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Runs a builder in the active scene, as a loaded scene holds its objects: they get Awake and
        /// OnEnable only once every object of the builder exists.
        /// </summary>
        public static void Build(Action build)
        {
            built = new List<GameObject>();
            build();
            List<GameObject> made = built;
            built = null;
            foreach (MonoBehaviour script in made.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (!script.awoken && !script.destroyed && script.gameObject.activeInHierarchy)
                {
                    Awaken(script);
                }
            }
        }

        /// <summary>Objects made by make stay outside the scene: no messages, not found; Instantiate gives live copies.</summary>
        public static GameObject Prefab(Func<GameObject> make)
        {
            makingPrefab = true;
            try
            {
                return make();
            }
            finally
            {
                makingPrefab = false;
            }
        }

        public static void Press(KeyCode key) { Input.next.keys.Add(key); }
        public static void PressButton(string buttonName) { Input.next.buttons.Add(buttonName); }
        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
        public static void Touches(params Touch[] touches) { Input.next.touches = touches; }

        public static void MouseDown(int button, Vector3 position)
        {
            Input.next.mouseDown[button] = true;
            Input.mousePosition = position;
        }

        public static void MouseUp(int button, Vector3 position)
        {
            Input.next.mouseUp[button] = true;
            Input.mousePosition = position;
        }

        /// <summary>
        /// One frame: a pending scene load, Start for new scripts, FixedUpdate (while time runs),
        /// Update, coroutines, LateUpdate, then the destroys of the frame.
        /// </summary>
        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            Input.BeginFrame();
            // Destroys asked for between frames belong to the frame before, so they go before a load.
            FlushDestroys();
            LoadPendingScene();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs exactly once per frame here, whatever the frame's length, and
                // no physics step follows it. Bodies move and triggers fire only when the caller
                // does that. Unity runs FixedUpdate on its own fixed timestep, zero or more times
                // a frame, each time followed by physics.
                Message("FixedUpdate");
            }
            Message("Update");
            StepCoroutines();
            Message("LateUpdate");
            FlushDestroys();
            Input.EndFrame();
        }

        /// <summary>Frames of the given length until the seconds (unscaled) have passed.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = frame / 2; t < seconds; t += frame)
            {
                Frame(frame);
            }
        }

        /// <summary>Forgets every object, scene, input and the time, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            pendingStarts.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            built = null;
            activeScene = 0;
            pendingScene = null;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.axes.Clear();
            Input.next = new Input.FrameInput();
            Input.EndFrame();
            PointerOverUI = false;
            LastOpenedURL = null;
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in Subtree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static void Register(GameObject go)
        {
            go.inScene = !makingPrefab;
            if (go.inScene)
            {
                objects.Add(go);
                if (built != null)
                {
                    built.Add(go);
                }
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!go.components.Any(c => required.m_Type0.IsInstanceOfType(c)))
                {
                    AddComponent(go, required.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = go;
            go.components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null && go.inScene && built == null && go.activeInHierarchy)
            {
                Awaken(script);
            }
            return component;
        }

        static void Awaken(MonoBehaviour script)
        {
            script.awoken = true;
            Call(script, "Awake");
            if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy)
            {
                Enable(script);
            }
        }

        static void Enable(MonoBehaviour script)
        {
            Call(script, "OnEnable");
            if (!script.started && !script.startQueued)
            {
                script.startQueued = true;
                pendingStarts.Add(script);
            }
        }

        static void Activate(GameObject go)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (!script.awoken)
                {
                    Awaken(script);
                }
                else if (script.enabled)
                {
                    Enable(script);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    Activate(child.gameObject);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (script.awoken && script.enabled)
                {
                    Call(script, "OnDisable");
                }
                script.coroutines.Clear();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (go.inScene && built == null && !go.destroyed)
            {
                if (go.activeInHierarchy)
                {
                    Activate(go);
                }
                else
                {
                    Deactivate(go);
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour script = behaviour as MonoBehaviour;
            if (script != null && script.awoken && !script.destroyed && script.gameObject.activeInHierarchy)
            {
                if (script.enabled)
                {
                    Enable(script);
                }
                else
                {
                    Call(script, "OnDisable");
                }
            }
        }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                MonoBehaviour[] batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (MonoBehaviour script in batch)
                {
                    script.startQueued = false;
                    if (!script.destroyed && !script.started && script.enabled && script.gameObject.activeInHierarchy)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
                }
            }
        }

        static MonoBehaviour[] Scripts()
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && script.enabled && !script.destroyed && script.gameObject.activeInHierarchy)
                {
                    Call(script, name);
                }
            }
        }

        internal static void Send(GameObject go, string name, object value)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(script, name, value);
            }
        }

        static void Call(MonoBehaviour script, string name, object value = null)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(script.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = script.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            object result = null;
            try
            {
                result = method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script's message leaves Frame at once and reaches the
                // caller. Unity logs it and goes on with the other scripts and the rest of the
                // frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                StartCoroutine(script, routine);
            }
        }

        /// <summary>Runs to the first yield at once; starting a stopped enumerator again goes on where it stopped.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour script, IEnumerator routine)
        {
            // The coroutine starts even on an inactive object, whereas Unity refuses to start one
            // there and logs an error.
            Coroutine coroutine = new Coroutine { routine = routine };
            script.coroutines.Add(coroutine);
            Step(script, coroutine);
            return coroutine;
        }

        static void Step(MonoBehaviour script, Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                script.coroutines.Remove(coroutine);
                return;
            }
            // Only WaitForSeconds waits longer; any other yielded value, including another
            // coroutine, resumes next frame. Unity, by contrast, waits for a yielded coroutine to
            // finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.frame = frameCount;
            coroutine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }

        static void StepCoroutines()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                foreach (Coroutine coroutine in script.coroutines.ToArray())
                {
                    if (!script.destroyed && script.gameObject.activeInHierarchy && script.coroutines.Contains(coroutine)
                        && coroutine.frame < frameCount && Time.time >= coroutine.resumeAt)
                    {
                        Step(script, coroutine);
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object obj in batch)
                {
                    GameObject go = obj as GameObject;
                    if (obj.destroyed)
                    {
                        continue;
                    }
                    if (go != null)
                    {
                        DestroyNow(go);
                    }
                    else
                    {
                        // A Transform is removed like any other component here, whereas Unity
                        // refuses to destroy a Transform and logs an error.
                        DestroyComponent((Component)obj);
                    }
                }
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.inScene && go.activeInHierarchy)
            {
                Deactivate(go);
            }
            GameObject[] tree = Subtree(go).ToArray();
            foreach (MonoBehaviour script in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (script.awoken)
                {
                    Call(script, "OnDestroy");
                }
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            if (!ReferenceEquals(go.transform.parentTransform, null))
            {
                go.transform.parentTransform.children.Remove(go.transform);
            }
        }

        static void DestroyComponent(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null && script.awoken)
            {
                if (script.enabled && script.gameObject.activeInHierarchy)
                {
                    Call(script, "OnDisable");
                }
                Call(script, "OnDestroy");
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            int index = pendingScene.Value;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && ReferenceEquals(go.transform.parentTransform, null) && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            activeScene = index;
            Build(scenes[index].Value);
        }

        /// <summary>
        /// Copies the object's tree with every component and its field values; references inside
        /// the tree point at the copies, and the copy comes alive at once.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null))
            {
                source = ((Component)(Object)original).gameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
            foreach (Component component in map.Values.OfType<Component>().ToArray())
            {
                Remap(component, map);
            }
            if (copy.inScene && built == null && copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (!ReferenceEquals(parent, null))
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (Component component in source.components)
            {
                if (!ReferenceEquals(component, source.transform))
                {
                    // Every field is copied, including private unserialized ones. Lists and other
                    // reference fields stay shared with the original, apart from the Object
                    // references and Object arrays remapped below. Unity's Instantiate copies only
                    // serialized fields, by value, and leaves the rest at their initial values.
                    Component copy = component.CloneTo(go);
                    go.components.Add(copy);
                    map[component] = copy;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    object value = field.GetValue(component);
                    Object reference = value as Object;
                    Object[] array = value as Object[];
                    Object copy;
                    if (!ReferenceEquals(reference, null) && map.TryGetValue(reference, out copy))
                    {
                        field.SetValue(component, copy);
                    }
                    else if (array != null)
                    {
                        Array copies = (Array)array.Clone();
                        for (int i = 0; i < copies.Length; i++)
                        {
                            if (!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out copy))
                            {
                                copies.SetValue(copy, i);
                            }
                        }
                        field.SetValue(component, copies);
                    }
                    else if (value is UnityEventBase)
                    {
                        // Events in the copy start with no listeners at all. Unity's Instantiate
                        // keeps listeners set in the Inspector and drops only those added by code.
                        field.SetValue(component, Activator.CreateInstance(value.GetType()));
                    }
                }
            }
        }
    }
}
