// Stand-in for the Unity player itself, written for this project: the object world, frame loop, messages, coroutines, invokes, destroys, scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Every frame advances game time by exactly this step, times Time.timeScale, however much
        /// real time has passed; Unity measures the real frame time instead. Here 30 frames make
        /// one second of Time.time at scale 1.
        /// </summary>
        internal const float FrameStep = 1f / 30f;

        // Where Debug.Log and `screen` print.
        public static TextWriter Out = Console.Out;
        public static bool HasQuit { get; private set; }

        internal static List<GameObject> roots;
        internal static GameObject constructingFor;
        static List<MonoBehaviour> behaviours;
        static List<Coroutine> coroutines;
        static List<InvokeEntry> invokes;
        static List<Object> destroyQueue;
        static List<Batch> batches;
        static List<string> sceneNames;
        static Dictionary<string, Action> scenes;
        static Dictionary<string, Func<GameObject>> prefabBuilders;
        static Dictionary<string, GameObject> prefabs;
        static HashSet<KeyCode> pendingKeys;
        static string pendingLoad;
        static bool quitRequested, inFrame;
        static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float repeat; public int frame; public bool cancelled; }

        // Components created while a scene or prefab builds (or a clone is made) wait here for their messages.
        class Batch { public List<Component> components = new List<Component>(); public bool fill, prefab; }

        static Engine() { ResetState(); }

        static void ResetState()
        {
            roots = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            invokes = new List<InvokeEntry>();
            destroyQueue = new List<Object>();
            batches = new List<Batch>();
            sceneNames = new List<string>();
            scenes = new Dictionary<string, Action>();
            prefabBuilders = new Dictionary<string, Func<GameObject>>();
            prefabs = new Dictionary<string, GameObject>();
            pendingKeys = new HashSet<KeyCode>();
            pendingLoad = null;
            quitRequested = inFrame = false;
            HasQuit = false;
            constructingFor = null;
            SetCulture();
        }

        /// <summary>
        /// Sets the invariant culture on the current thread and on new threads, so numbers parse
        /// and print with '.' as the decimal mark on any machine; Unity leaves the system culture
        /// in place.
        /// </summary>
        static void SetCulture()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        }

        // ---------------------------------------------------------------- registration and start

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneNames.Add(name);
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

        public static void Launch(string firstScene)
        {
            SetCulture();
            LoadNow(firstScene, false);
            Frame();
        }

        internal static void RequestLoad(string name) { pendingLoad = name; }
        internal static void RequestQuit() { if (inFrame) quitRequested = true; else Quit(); }

        // The prefab registered under path, built on first use and kept inactive outside every scene.
        internal static GameObject Prefab(string path)
        {
            GameObject go;
            if (prefabs.TryGetValue(path, out go)) return go;
            Func<GameObject> build;
            if (!prefabBuilders.TryGetValue(path, out build)) return null;
            Batch b = PushBatch(true, true);
            try { go = build(); }
            catch (Exception e) { Debug.LogException(e); }
            if (!ReferenceEquals(go, null))
            {
                if (go.engTransform.engParent != null) Reparent(go.engTransform, null);
                roots.Remove(go);
                go.engPrefab = true;
                Serial.FillPlaceholders(b.components);
            }
            PopBatch(b);
            prefabs[path] = go;
            return go;
        }

        // ---------------------------------------------------------------- the frame loop

        public static void Frame()
        {
            if (HasQuit) return;
            inFrame = true;
            try { RunFrame(); }
            finally { inFrame = false; }
            if (quitRequested) Quit();
        }

        /// <summary>
        /// Sends only Start, Update and LateUpdate, with invokes and coroutines run between the
        /// last two; there is no FixedUpdate and no physics step, unlike Unity, which runs both
        /// every frame.
        /// </summary>
        static void RunFrame()
        {
            Time.frameCount++;
            Time.engUnscaledDelta = FrameStep;
            Time.engUnscaledTime += FrameStep;
            Time.engDelta = FrameStep * Time.timeScale;
            Time.engTime += Time.engDelta;
            Input.engDown.Clear();
            Input.engDown.UnionWith(pendingKeys);
            pendingKeys.Clear();

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Running(mb) && !mb.engStarted) { mb.engStarted = true; Send(mb, "Start", null); }
            // A behaviour enabled during this Update pass gets its first Update next frame, as in Unity.
            foreach (MonoBehaviour mb in behaviours.FindAll(Running))
                if (Running(mb) && mb.engStarted) Send(mb, "Update", null);
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Running(mb) && mb.engStarted) Send(mb, "LateUpdate", null);

            Input.engDown.Clear();
            ProcessDestroys();
            if (pendingLoad != null) { string name = pendingLoad; pendingLoad = null; LoadNow(name, true); }
        }

        static bool Running(MonoBehaviour mb) { return mb.engOnEnabled && !mb.engDestroyed; }

        /// <summary>
        /// Sends only OnApplicationQuit, to behaviours in active hierarchies, and then saves
        /// PlayerPrefs; Unity goes on to tear the scene down, sending OnDisable and OnDestroy,
        /// which this stub never does on quit.
        /// </summary>
        static void Quit()
        {
            if (HasQuit) return;
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.engComponents.ToArray())
                    if (c is MonoBehaviour && !c.engDestroyed) Send((MonoBehaviour)c, "OnApplicationQuit", null);
            PlayerPrefs.Save();
            HasQuit = true;
        }

        // ---------------------------------------------------------------- scenes

        // Replaces the scene; the first scene at launch gets no OnLevelWasLoaded, as in Unity.
        static void LoadNow(string name, bool sendLoaded)
        {
            Action build;
            if (name == null || !scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered by the start code");
                return;
            }
            foreach (GameObject root in roots.ToArray())
                if (!root.engKept) DestroyNow(root);
            ProcessDestroys();
            Application.engLevelName = name;
            // The level index is the scene's place in RegisterScene order, not a build-settings
            // index as in Unity. The first name registered is 0, and a name registered again keeps
            // its first place.
            Application.engLevel = sceneNames.IndexOf(name);
            Batch b = PushBatch(true, false);
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            Serial.FillPlaceholders(b.components);
            PopBatch(b);
            if (!sendLoaded) return;
            object[] args = { Application.engLevel };
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.engComponents.ToArray())
                    if (c is MonoBehaviour && !c.engDestroyed && go.activeInHierarchy) Send((MonoBehaviour)c, "OnLevelWasLoaded", args);
        }

        static Batch PushBatch(bool fill, bool prefab)
        {
            Batch b = new Batch { fill = fill, prefab = prefab };
            batches.Add(b);
            return b;
        }

        static void PopBatch(Batch b)
        {
            batches.Remove(b);
            if (batches.Count > 0 && !b.prefab) { batches[batches.Count - 1].components.AddRange(b.components); return; }
            foreach (Component c in b.components) if (c is MonoBehaviour) ((MonoBehaviour)c).engDeferred = false;
            if (b.prefab) return;
            foreach (GameObject root in roots.ToArray()) SyncTree(root);
        }

        // ---------------------------------------------------------------- objects and components

        internal static void NewGameObject(GameObject go)
        {
            GameObject prev = constructingFor;
            constructingFor = go;
            try { go.engTransform = new Transform(); }
            finally { constructingFor = prev; }
            go.engComponents.Add(go.engTransform);
            roots.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type) { return AddComponent(go, type, false); }

        static Component AddComponent(GameObject go, Type type, bool raw)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component type that can be added");
                return null;
            }
            if (type == typeof(Transform)) return go.transform;
            Component c;
            GameObject prev = constructingFor;
            constructingFor = go;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            finally { constructingFor = prev; }
            c.engGo = go;
            go.engComponents.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) behaviours.Add(mb);
            if (batches.Count > 0)
            {
                Batch b = batches[batches.Count - 1];
                b.components.Add(c);
                if (mb != null) mb.engDeferred = true;
                if (b.fill && !raw) Serial.ApplyData(c);
            }
            else if (mb != null) Sync(mb);
            return c;
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (t.engParent != null) t.engParent.engChildren.Remove(t); else roots.Remove(t.engGo);
            t.engParent = parent;
            if (parent != null) parent.engChildren.Add(t); else if (!t.engGo.engPrefab) roots.Add(t.engGo);
        }

        internal static void Keep(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).engGo;
            if (!ReferenceEquals(go, null)) go.transform.root.engGo.engKept = true;
        }

        // The object and all its descendants, parents first.
        internal static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddTree(go, list, false);
            return list;
        }

        static void AddTree(GameObject go, List<GameObject> list, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy) return;
            list.Add(go);
            foreach (Transform c in go.engTransform.engChildren) AddTree(c.engGo, list, activeOnly);
        }

        // Every object in an active hierarchy of the scene, in hierarchy order.
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots) AddTree(root, list, true);
            return list;
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.engComponents)
                    if (type.IsInstanceOfType(c) && !c.engDestroyed) yield return c;
            }
        }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in LiveObjects()) if (go.engName == name) return go;
            return null;
        }

        // ---------------------------------------------------------------- activation and messages

        // Brings one component's Awake/OnEnable/OnDisable up to date with its object's active flag and its enabled flag.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.engDeferred || mb.engDestroyed || ReferenceEquals(mb.engGo, null)) return;
            GameObject go = mb.engGo;
            if (!mb.engAwake && go.activeInHierarchy)
            {
                mb.engAwake = true;
                Send(mb, "Awake", null);
            }
            bool run = mb.engAwake && go.activeInHierarchy && mb.engEnabled && !mb.engDestroyed;
            if (run && !mb.engOnEnabled) { mb.engOnEnabled = true; Send(mb, "OnEnable", null); }
            else if (!run && mb.engOnEnabled) { mb.engOnEnabled = false; Send(mb, "OnDisable", null); }
            if (!go.activeInHierarchy) StopCoroutines(mb, null, null);
        }

        internal static void SyncTree(GameObject go)
        {
            foreach (GameObject g in Tree(go))
                foreach (Component c in g.engComponents.ToArray())
                    if (c is MonoBehaviour) Sync((MonoBehaviour)c);
        }

        // Calls a message method (public or not, declared on the class or a base class); a returned IEnumerator runs as a coroutine.
        internal static bool Send(MonoBehaviour mb, string message, object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args == null ? 0 : args.Length);
            if (m == null) return false;
            Call(mb, m, m.GetParameters().Length == 0 ? null : args);
            return true;
        }

        static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator && m.ReturnType != typeof(void)) StartCoroutine(mb, (IEnumerator)result, m.Name);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        // An instance method by name, public or not, on the type or a base class: with argCount parameters, else with 0 or 1.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount) { found = m; break; }
                    if (fallback == null && n == 0) fallback = m;
                }
                if (found != null) break;
            }
            if (found == null) found = fallback;
            methodCache[key] = found;
            return found;
        }

        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!mb.engGo.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { engOwner = mb, engMethod = method, engRoutine = routine };
            c.engStack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string method, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), method, hasValue ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType) || m.GetParameters().Length != (hasValue ? 1 : 0))
            {
                Debug.LogError("Coroutine '" + method + "' couldn't be started!");
                return null;
            }
            object[] args = hasValue ? new[] { ConvertValue(value, m.GetParameters()[0].ParameterType) } : null;
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            return StartCoroutine(mb, routine, method);
        }

        internal static void StopCoroutines(MonoBehaviour mb, string method, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
                if (c.engOwner == mb && !c.engDone && ((method == null && routine == null) || (method != null && c.engMethod == method) || (routine != null && c.engRoutine == routine)))
                    c.Stop();
        }

        // Runs a coroutine until its next yield.
        static void Step(Coroutine c)
        {
            while (!c.engDone)
            {
                if (c.engStack.Count == 0) { c.engDone = true; return; }
                IEnumerator top = c.engStack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.Stop(); return; }
                if (c.engDone) return;
                if (!moved) { c.engStack.Pop(); continue; }
                object y = top.Current;
                c.engNextFrame = Time.frameCount + 1;
                c.engWakeTime = 0;
                if (y is WaitForSeconds) { c.engWakeTime = Time.engTime + ((WaitForSeconds)y).engSeconds; return; }
                if (y is IEnumerator) { c.engStack.Push((IEnumerator)y); continue; }
                if (y is Coroutine)
                {
                    if (((Coroutine)y).engDone) continue;
                    c.engWaitFor = (Coroutine)y;
                    return;
                }
                // Any other yielded value, null and AsyncOperation included, resumes on the next
                // frame; Unity holds a coroutine on an AsyncOperation until that operation
                // completes.
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.engDone) continue;
                MonoBehaviour mb = c.engOwner;
                if (mb.engDestroyed || !mb.engGo.activeInHierarchy) { c.Stop(); continue; }
                if (Time.frameCount < c.engNextFrame) continue;
                if (c.engWaitFor != null) { if (!c.engWaitFor.engDone) continue; c.engWaitFor = null; }
                if (c.engWakeTime > Time.engTime + 1e-6) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.engDone);
        }

        // ---------------------------------------------------------------- invokes

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.engTime + time, repeat = repeat, frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in invokes) if (e.owner == mb && (method == null || e.method == method)) e.cancelled = true;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.engDestroyed) { e.cancelled = true; continue; }
                if (Time.frameCount <= e.frame || e.due > Time.engTime + 1e-6) continue;
                if (e.repeat > 0f) e.due += e.repeat; else e.cancelled = true;
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); e.cancelled = true; continue; }
                Call(e.owner, m, null);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.engDestroyed) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead."); return; }
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.engDestroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.engDestroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (!ReferenceEquals(go, null))
            {
                List<GameObject> tree = Tree(go);
                foreach (GameObject g in tree)
                    foreach (Component c in g.engComponents.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.engOnEnabled && !mb.engDestroyed) { mb.engOnEnabled = false; Send(mb, "OnDisable", null); }
                    }
                foreach (GameObject g in tree)
                    foreach (Component c in g.engComponents.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.engAwake && !mb.engDestroyed) Send(mb, "OnDestroy", null);
                    }
                if (go.engTransform.engParent != null) go.engTransform.engParent.engChildren.Remove(go.engTransform);
                roots.Remove(go);
                foreach (GameObject g in tree)
                {
                    g.engDestroyed = true;
                    foreach (Component c in g.engComponents) c.engDestroyed = true;
                }
            }
            else if (!ReferenceEquals(comp, null))
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.engOnEnabled) { mb.engOnEnabled = false; Send(mb, "OnDisable", null); }
                if (mb != null && mb.engAwake) Send(mb, "OnDestroy", null);
                comp.engDestroyed = true;
                if (!ReferenceEquals(comp.engGo, null)) comp.engGo.engComponents.Remove(comp);
            }
            else obj.engDestroyed = true;
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Instantiate(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only a GameObject can be cloned: a component passed here fails this cast with
            // InvalidCastException, whereas Unity clones the component's whole object and returns
            // the copy of that component.
            GameObject src = (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Batch b = PushBatch(false, false);
            GameObject root = CloneTree(src, parent, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform)) Serial.CopyFields(pair.Key, pair.Value, map);
            root.engName = src.engName + "(Clone)";
            if (hasPose) { root.transform.position = position; root.transform.rotation = rotation; }
            PopBatch(b);
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.engName);
            if (parent != null) Reparent(go.engTransform, parent);
            go.engActive = src.engActive;
            go.tag = src.tag;
            go.layer = src.layer;
            go.engTransform.localPosition = src.engTransform.localPosition;
            go.engTransform.localRotation = src.engTransform.localRotation;
            go.engTransform.localScale = src.engTransform.localScale;
            map[src] = go;
            map[src.engTransform] = go.engTransform;
            foreach (Component c in src.engComponents.ToArray())
            {
                if (c is Transform || c.engDestroyed) continue;
                Component copy = AddComponent(go, c.GetType(), true);
                if (copy == null) continue;
                if (c is Behaviour) ((Behaviour)copy).engEnabled = ((Behaviour)c).engEnabled;
                map[c] = copy;
            }
            foreach (Transform child in src.engTransform.engChildren.ToArray()) CloneTree(child.engGo, go.engTransform, map);
            return go;
        }

        // ---------------------------------------------------------------- restart

        public static void Restart()
        {
            foreach (GameObject root in roots) foreach (GameObject g in Tree(root)) MarkDestroyed(g);
            foreach (GameObject p in prefabs.Values) if (!ReferenceEquals(p, null)) foreach (GameObject g in Tree(p)) MarkDestroyed(g);
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                string n = asm.GetName().Name;
                if (n == "Game" || n == "Stubs") ResetStatics(asm);
            }
            ResetState();
        }

        static void MarkDestroyed(GameObject g)
        {
            g.engDestroyed = true;
            foreach (Component c in g.engComponents) c.engDestroyed = true;
        }

        // Clears the static fields of every type and runs its static constructor again, as a fresh process would have them.
        static void ResetStatics(Assembly asm)
        {
            Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            List<Type> reset = new List<Type>();
            foreach (Type t in types)
            {
                if (t == null || t.ContainsGenericParameters || IsEngineOrGenerated(t)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                reset.Add(t);
            }
            foreach (Type t in reset)
            {
                // ConstructorInfo.Invoke does not run a type initializer a second time: call it from a small dynamic method.
                try { if (t.TypeInitializer != null) RerunTypeInitializer(t); }
                catch (Exception e) { Debug.LogWarning("Restart: static constructor of " + t.FullName + " failed: " + (e.InnerException ?? e).Message); }
            }
        }

        static void RerunTypeInitializer(Type t)
        {
            DynamicMethod dm = new DynamicMethod("rerun", typeof(void), Type.EmptyTypes, t.Module, true);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)dm.CreateDelegate(typeof(Action)))();
        }

        static bool IsEngineOrGenerated(Type t)
        {
            for (Type d = t; d != null; d = d.DeclaringType)
                if (d == typeof(Engine) || d == typeof(Serial) || d.Name.StartsWith("<")) return true;
            return false;
        }

        /// <summary>
        /// Carriage returns are dropped and each newline is written as the two characters backslash
        /// and n, so every message takes exactly one output line; Unity's console keeps multi-line
        /// messages as they are.
        /// </summary>
        internal static void Print(string line) { if (Out != null) Out.WriteLine(line.Replace("\r", "").Replace("\n", "\\n")); }
    }
}
