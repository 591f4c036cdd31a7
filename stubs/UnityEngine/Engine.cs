// Stand-in for the Unity engine: the runtime that Unity would run, and the host's calls into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity: what the host (the player and the tests) does that the Unity editor and its
    /// build would do: register scenes, prefabs and resources, step frames, give input.
    /// </summary>
    public static class Host
    {
        public static event Action<string> SceneLoaded
        {
            add { Engine.sceneLoaded += value; }
            remove { Engine.sceneLoaded -= value; }
        }

        public static bool QuitRequested { get { return Engine.quitRequested; } }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            Engine.scenes[name] = (buildIndex, build);
        }

        /// <summary>Loads a scene at once, as the editor's Play button does.</summary>
        public static void LoadScene(string name) { Engine.LoadNow(name); }

        /// <summary>A root object outside the scene: no lifecycle, not found by Find.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        public static void AddResource(string path, Object asset) { Resources.assets[path] = asset; }

        public static void SetVersion(string version) { Application.version = version; }
        public static void SetDataPath(string path) { Application.persistentDataPath = path; }

        public static void SetMouse(float x, float y, bool held) { Input.SetMouse(new Vector3(x, y, 0), held); }
        public static void SetKey(KeyCode key, bool held) { Input.SetKey(key, held); }

        public static void Frame() { Engine.Frame(); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Engine.FrameTime);
            for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Frame();
        }

        public static GameObject[] SceneRoots()
        {
            return Engine.SceneObjects(false).Where(o => o.transform.parent == null).ToArray();
        }

        /// <summary>Back to a fresh engine: no objects, scenes, timers, input or time.</summary>
        public static void Reset() { Engine.Reset(); }
    }

    internal static class Engine
    {
        /// <summary>
        /// Every frame advances Time.time by exactly this much times timeScale, so timing is
        /// identical on every run. In Unity, frame length follows the real clock.
        /// </summary>
        internal const float FrameTime = 1f / 60f;
        internal const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static bool building;
        internal static bool quitRequested;
        internal static string pendingScene;
        internal static event Action<string> sceneLoaded;

        class Timer
        {
            public Object owner;
            public float at;
            public float repeat;
            public Action action;
        }

        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedAccumulator;

        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
        {
            return objects.ToArray().Where(o => o.InScene && (!activeOnly || o.activeInHierarchy));
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            }
            methods[(type, name, argc)] = found;
            return found;
        }

        /// <summary>Calls the named message, as Unity does: an exception is logged, not thrown.</summary>
        internal static bool Send(Component c, string name, out object result, params object[] args)
        {
            result = null;
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null && args.Length > 0)
            {
                m = FindMethod(c.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null) return false;
            try
            {
                result = m.Invoke(c, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>Sends the message to every script of the object; true if one has it.</summary>
        internal static bool SendToObject(GameObject go, string name, params object[] args)
        {
            bool received = false;
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!c.destroyed) received |= Send(c, name, out _, args);
            }
            return received;
        }

        static void Broadcast(string name)
        {
            foreach (var go in SceneObjects(true))
            {
                foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (c.started && c.enabled && !c.destroyed && go.activeInHierarchy) Send(c, name, out _);
                }
            }
        }

        // ---- lifecycle ----

        static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

        static void WakeComponent(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", out _);
            }
            if (!c.enableSent && !c.destroyed && IsEnabled(c) && c.gameObject.activeInHierarchy)
            {
                c.enableSent = true;
                Send(c, "OnEnable", out _);
            }
        }

        static void Wake(GameObject go)
        {
            foreach (var t in go.transform.SelfAndDescendants())
            {
                foreach (var c in t.gameObject.components.ToArray()) WakeComponent(c);
            }
        }

        static void Disable(GameObject go)
        {
            var gone = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
            routines.RemoveAll(r => gone.Contains(r.owner.gameObject));
            foreach (var o in gone)
            {
                foreach (var c in o.components.ToArray())
                {
                    if (!c.enableSent) continue;
                    c.enableSent = false;
                    Send(c, "OnDisable", out _);
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!building && c.gameObject.InScene) WakeComponent(c);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (building || !go.InScene) return;
            if (active) Wake(go);
            else Disable(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !b.awoken || !b.gameObject.InScene || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enableSent)
            {
                b.enableSent = true;
                Send(b, "OnEnable", out _);
            }
            else if (!b.enabled && b.enableSent)
            {
                b.enableSent = false;
                Send(b, "OnDisable", out _);
            }
        }

        // ---- destroy and instantiate ----

        internal static void Destroy(Object obj)
        {
            if (!Object.IsNull(obj) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyComponent(Component c, bool messages)
        {
            if (c.destroyed) return;
            if (messages && c.enableSent) Send(c, "OnDisable", out _);
            if (messages && c.awoken) Send(c, "OnDestroy", out _);
            c.enableSent = false;
            c.destroyed = true;
        }

        static void DestroyNow(Object obj, bool messages = true)
        {
            if (obj.destroyed) return;
            if (obj is Component component)
            {
                DestroyComponent(component, messages);
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
            foreach (var o in all)
            {
                foreach (var c in o.components.ToArray()) DestroyComponent(c, messages);
            }
            foreach (var o in all)
            {
                o.destroyed = true;
                objects.Remove(o);
            }
            go.transform.parent?.children.Remove(go.transform);
            routines.RemoveAll(r => all.Contains(r.owner.gameObject));
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            finally
            {
                building = wasBuilding;
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building) Wake(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = source.transform is RectTransform
                ? new GameObject(source.name, typeof(RectTransform))
                : new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect) ((RectTransform)go.transform).rect = rect.rect;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: the public fields of the game's scripts and the state of
        /// the engine's own components, pointing references inside the copy at the copies.
        /// </summary>
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of game scripts are copied. A private field marked
                    // [SerializeField] therefore keeps its constructor value in the clone, while
                    // Unity copies such fields.
                    if (!engine && (!f.IsPublic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))) continue;
                    f.SetValue(target, MapValue(f.GetValue(source), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            // The clone gets a new, empty event with no listeners at all. Unity copies an event's
            // persistent listeners to the clone.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            Type type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) copy.Add(MapValue(item, map));
                return copy;
            }
            // A dictionary is copied into a new one with the same entries. Unity does not
            // serialize dictionaries, so its clone keeps whatever the field initializer gives.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                return Activator.CreateInstance(type, value);
            }
            // Any other reference, such as an instance of a plain [Serializable] class, ends up
            // shared by source and clone. Unity gives the clone its own copy of such a class.
            return value;
        }

        // ---- timers and coroutines ----

        internal static void Schedule(Object owner, float delay, float repeat, Action action)
        {
            timers.Add(new Timer { owner = owner, at = Time.time + delay, repeat = repeat, action = action });
        }

        static bool OwnerGone(Object owner)
        {
            return !ReferenceEquals(owner, null) && (owner.destroyed || (owner is Component c && c.gameObject.destroyed));
        }

        static void RunTimers()
        {
            foreach (var timer in timers.OrderBy(t => t.at).ToArray())
            {
                if (!timers.Contains(timer)) continue;
                if (OwnerGone(timer.owner))
                {
                    timers.Remove(timer);
                    continue;
                }
                if (timer.at > Time.time) continue;
                if (timer.repeat < 0) timers.Remove(timer);
                else timer.at += Math.Max(timer.repeat, FrameTime);
                timer.action();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", owner.name));
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>
        /// Only a WaitForSeconds delays resumption. Anything else yielded resumes on the next
        /// frame, including a nested Coroutine, WaitForEndOfFrame or an AsyncOperation. Unity
        /// instead waits for the nested coroutine or the operation to finish.
        /// </summary>
        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(co);
                return;
            }
            // A plain yield waits for the next frame, a WaitForSeconds for scaled time to pass.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : -Time.frameCount - 1;
        }

        static void RunCoroutines()
        {
            foreach (var co in routines.ToArray())
            {
                if (!routines.Contains(co)) continue;
                bool due = co.resumeAt < 0 ? Time.frameCount > -co.resumeAt - 1 : Time.time >= co.resumeAt;
                if (due) Step(co);
            }
        }

        // ---- frames and scenes ----

        internal static void Frame()
        {
            Input.BeginFrame();
            Time.frameCount++;
            float dt = FrameTime * Time.timeScale;
            Time.time += dt;
            Time.unscaledTime += FrameTime;

            foreach (var go in SceneObjects(true))
            {
                foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (c.started || !c.awoken || !c.enabled || c.destroyed || !go.activeInHierarchy) continue;
                    c.started = true;
                    Send(c, "Start", out object result);
                    if (result is IEnumerator routine) StartCoroutine(c, routine);
                }
            }

            fixedAccumulator += dt;
            Time.deltaTime = FixedStep;
            while (fixedAccumulator >= FixedStep)
            {
                fixedAccumulator -= FixedStep;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(FixedStep);
            }
            Time.deltaTime = dt;

            Broadcast("Update");
            RunTimers();
            RunCoroutines();
            Broadcast("LateUpdate");
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var obj in list) DestroyNow(obj);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
            else if (asyncLoads.Count > 0 && asyncLoads[0].allowSceneActivation)
            {
                var op = asyncLoads[0];
                asyncLoads.RemoveAt(0);
                LoadNow(op.sceneName);
            }
        }

        internal static bool SceneKnown(string name)
        {
            if (scenes.ContainsKey(name)) return true;
            Debug.LogError(string.Format("Scene '{0}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.", name));
            return false;
        }

        internal static void LoadNow(string name)
        {
            if (!SceneKnown(name)) return;
            foreach (var go in objects.Where(o => o.transform.parent == null && o.InScene && !o.keepOnLoad).ToArray())
            {
                DestroyNow(go);
            }
            var scene = scenes[name];
            Application.loadedLevel = scene.index;
            Application.loadedLevelName = name;
            // The event fires before the scene's builder runs, so listeners find none of the new
            // scene's objects. Unity raises SceneManager.sceneLoaded after the scene's objects are
            // loaded and have received Awake and OnEnable.
            sceneLoaded?.Invoke(name);
            int first = objects.Count;
            building = true;
            try
            {
                scene.build();
            }
            finally
            {
                building = false;
            }
            foreach (var go in objects.Skip(first).ToArray())
            {
                if (!go.InScene || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray()) WakeComponent(c);
            }
        }

        internal static void Quit()
        {
            foreach (var go in SceneObjects(false)) SendToObject(go, "OnApplicationQuit");
            quitRequested = true;
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go, false);
            objects.Clear();
            scenes.Clear();
            asyncLoads.Clear();
            timers.Clear();
            routines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            quitRequested = false;
            building = false;
            fixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            Resources.assets.Clear();
            Physics2D.Reset();
            Purchasing.UnityPurchasing.Reset();
            Application.loadedLevel = -1;
            Application.loadedLevelName = string.Empty;
        }
    }
}
