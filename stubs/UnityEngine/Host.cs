// Not a Unity API: the small driver with which a host (the example, the tests) does the engine's part.
// It builds scenes and prefabs, runs frames (Start, fixed steps with physics and FixedUpdate, Invoke
// timers, Update, coroutines, LateUpdate, destroys, level loads) and delivers messages to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Raised when Application.LoadLevel takes effect: the host builds the named scene's objects.</summary>
        public static event Action<string> LevelLoading;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static int building, assetMode;
        internal static string pendingLevel;
        internal static double now;

        class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        /// <summary>Removes every object, timer, asset and saved value: a new, empty world.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); timers.Clear(); doomed.Clear(); assets.Clear();
            LevelLoading = null; pendingLevel = null; building = assetMode = 0; now = 0;
            Time.Reset(); PlayerPrefs.DeleteAll(); Physics2D.Reset(); Screen.SetResolution(1280, 720, true);
            Application.loadedLevelName = ""; Random.InitState(1);
        }

        /// <summary>Builds scene objects: Awake and OnEnable run once the whole build is done, as for a loaded scene.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) foreach (GameObject go in objects.ToArray()) Refresh(go);
        }

        /// <summary>Starts the named scene as loaded, with its objects built by the host.</summary>
        public static void Scene(string name, Action build)
        {
            Application.loadedLevelName = name;
            Build(build);
        }

        /// <summary>Builds a prefab (an asset outside the scene) and registers it for Resources.Load under path.</summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            assetMode++;
            try
            {
                GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                if (build != null) build(root);
                assets[path] = root;
                return root;
            }
            finally { assetMode--; }
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs one frame of Time.fixedDeltaTime: one fixed step, then the frame's update.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            now += Time.fixedDeltaTime;
            Time.time = (float)now;
            // Every frame here is exactly one fixed step long, so deltaTime always equals
            // fixedDeltaTime and FixedUpdate runs once per Update; Unity's frames vary in length
            // and may run zero or several fixed steps each.
            Time.deltaTime = Time.fixedDeltaTime;
            RunStarts();
            CallAll("FixedUpdate");
            Physics2D.Step(Time.fixedDeltaTime);
            Resume(true);
            foreach (Timer t in timers.ToArray())
            {
                if (t.due > now + 1e-6) continue;
                if (t.repeat >= 0) t.due += Math.Max(t.repeat, Time.fixedDeltaTime); else timers.Remove(t);
                if (t.owner) Call(t.owner, t.method, null, false);
            }
            RunStarts();
            CallAll("Update");
            Resume(false);
            CallAll("LateUpdate");
            foreach (var d in doomed.ToArray())
                if (d.Value <= now + 1e-6) { doomed.Remove(d); DestroyNow(d.Key); }
            if (pendingLevel != null) LoadLevelNow();
        }

        static void LoadLevelNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                if (go && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            Build(() => { if (LevelLoading != null) LevelLoading(name); });
        }

        internal static void Created(GameObject go)
        {
            if (assetMode > 0) go.isAsset = true;
            else objects.Add(go);
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
        }

        internal static IEnumerable<Object> SceneComponents(Type type)
        {
            if (type == typeof(GameObject)) return ActiveObjects();
            return ActiveObjects().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
        }

        /// <summary>Brings a GameObject's scripts (and its children's) in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.isAsset || go.destroyed || building > 0) return;
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.destroyed) continue;
                if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
                bool on = mb.enabled && go.activeInHierarchy && !mb.destroyed;
                if (on && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable", null, false); }
                else if (!on && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null, false); }
                if (!go.activeInHierarchy) StopCoroutines(mb, c => true);
            }
            foreach (Transform child in go.transform) Refresh(child.gameObject);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.onEnabled && !mb.destroyed) { mb.started = true; Call(mb, "Start", null, false); }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, method, null, false);
        }

        // ---- messages ----
        static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo[] found;
            if (methods.TryGetValue(key, out found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
            return methods[key] = found;
        }

        /// <summary>Calls a script's method by name, with the argument or without; a returned IEnumerator runs as a coroutine.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg, bool runRoutine = true)
        {
            MethodInfo[] found = Find(mb.GetType(), name);
            if (found.Length == 0) return null;
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && hasArg && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 0) ?? found[0];
            object[] args = new object[m.GetParameters().Length];
            if (args.Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                args[0] = arg != null && p.IsInstanceOfType(arg) ? arg : p.IsValueType ? Activator.CreateInstance(p) : null;
            }
            object result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            return result is IEnumerator && runRoutine ? StartCoroutine(mb, (IEnumerator)result, name) : result;
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg)
        {
            if (!go || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) Call(mb, name, arg, hasArg);
        }

        // ---- coroutines and timers ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.waitingFor = y;
                c.yieldedFrame = Time.frameCount;
                if (y is WaitForSeconds) c.resumeAt = now + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static void Resume(bool fixedStep)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                object w = c.waitingFor;
                // Any yielded value other than WaitForSeconds, WaitForFixedUpdate, a Coroutine or
                // an IEnumerator, null included, resumes in a later frame's update pass, so a
                // yield instruction this host does not know acts as a one-frame wait.
                bool ready = fixedStep
                    ? w is WaitForFixedUpdate
                    : w is WaitForSeconds ? c.resumeAt <= now + 1e-6
                    : w is Coroutine ? ((Coroutine)w).done
                    : !(w is WaitForFixedUpdate) && c.yieldedFrame < Time.frameCount;
                if (ready) Step(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, due = now + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
        }

        // ---- destroying ----
        internal static void ScheduleDestroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, double>(obj, now + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component comp = obj as Component;
            if (comp == null) { obj.destroyed = true; return; }
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null)
            {
                if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null, false); }
                if (mb.awoken) Call(mb, "OnDestroy", null, false);
                StopCoroutines(mb, c => true);
                CancelInvoke(mb, null);
            }
            comp.destroyed = true;
            if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
        }

        // ---- instantiating ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (source == null)
            {
                // An object that is neither a GameObject nor a Component is copied member by
                // member, so its arrays, lists and other reference fields stay shared with the
                // original, whereas Unity's Instantiate gives the copy its own serialized data.
                return original.ShallowCopy();
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo f in Fields(pair.Key.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
            clone.name = source.name + "(Clone)";
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            Refresh(clone);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.SetActiveSilently(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) { copy.transform.SetParentSilently(parent); }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                if (c is Behaviour) ((Behaviour)cc).SetEnabledSilently(((Behaviour)c).enabled);
                map[c] = cc;
            }
            foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // What Unity serialises: public fields, no delegates.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Private fields that Unity also serialises because they carry its SerializeField
            // attribute are skipped here, so a clone keeps whatever the new component's
            // constructor set for them.
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type != typeof(string))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo f in Fields(type)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            // Any other reference value, such as a public Dictionary field or an instance of a
            // class without [Serializable], ends up shared by the clone and the original; Unity
            // does not serialise such a field, so its clone keeps its own initial value.
            return value;
        }
    }
}
