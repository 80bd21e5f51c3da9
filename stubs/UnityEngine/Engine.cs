// Stand-in for the Unity engine's player loop: messages by name, Awake/Start/Update/OnGUI/OnDestroy, Invoke,
// coroutines, deferred Destroy, Instantiate with references remapped inside the clone, and scene loading through
// builders that the host registers. The host drives it through UnityHost.World.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class PendingInvoke { public MonoBehaviour target; public string method; public float due; }
        internal class Scene { public int index; public string name; public Action build; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Scene> scenes = new List<Scene>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<string> errors = new List<string>();
        internal static int frame;
        internal static Scene pendingScene;
        internal static AsyncOperation pendingLoad;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Write(string line, bool error)
        {
            lock (log)
            {
                log.Add(line);
                if (error) errors.Add(line);
            }
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(Instance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[key] = m;
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("UnityEngine." + name) ?? a.GetType(name)).First(t => t != null);
        }

        // Calls a callback as Unity does: an exception is logged and the frame goes on.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Write("Exception: " + e.InnerException, true); }
            return null;
        }

        internal static bool CallMessage(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name, 0);
            if (m == null) return false;
            object result = Call(c, m, null);
            if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result, null);
            return true;
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || !c) continue;
                MethodInfo m = Method(c.GetType(), name, 1);
                if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    Call(c, m, new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) });
                    received = true;
                }
                else if ((m = Method(c.GetType(), name, 0)) != null)
                {
                    Call(c, m, null);
                    received = true;
                }
            }
            return received;
        }

        internal static void Attach(GameObject go, Component c, bool awake)
        {
            c.owner = go;
            go.components.Add(c);
            components.Add(c);
            if (awake && go.activeInHierarchy) Awake(c);
        }

        static void Awake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            CallMessage(c, "Awake");
        }

        internal static void AwakeHierarchy(GameObject root)
        {
            foreach (Transform t in root.transform.Descendants())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToArray()) Awake(c);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) AwakeHierarchy(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.activeSelf) { tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            if (parent != null) go.transform.parent = parent;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, clone, false);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Copies every instance field, private ones included, from the script's type up to
            // just below MonoBehaviour. Unity's Instantiate copies only serialized fields, so a
            // private non-serialized field in a Unity clone keeps its initial value instead.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Instance | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array)
            {
                var copy = (Array)((Array)value).Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            return value;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.destroyed) return;
                foreach (Transform t in go.transform.Descendants().Reverse())
                {
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyNow(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            var comp = obj as Component;
            if (comp == null || comp.destroyed) { if (obj != null) obj.destroyed = true; return; }
            var b = comp as Behaviour;
            if (b != null && b.awoken) CallMessage(comp, "OnDestroy");
            comp.destroyed = true;
            comp.owner.components.Remove(comp);
            components.Remove(comp);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.waitingOn = null;
            c.endOfFrame = false;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Write("Exception: " + e, true); more = false; }
            if (!more) { c.done = true; return; }
            object y = c.routine.Current;
            if (y is WaitForEndOfFrame) c.endOfFrame = true;
            else if (y is AsyncOperation || y is WWW || y is Coroutine) c.waitingOn = y;
            c.resumeFrame = frame + 1;
        }

        static bool Ready(Coroutine c)
        {
            if (c.waitingOn is AsyncOperation) return ((AsyncOperation)c.waitingOn).isDone;
            if (c.waitingOn is WWW) return ((WWW)c.waitingOn).isDone;
            if (c.waitingOn is Coroutine) return ((Coroutine)c.waitingOn).done;
            return !c.endOfFrame && frame >= c.resumeFrame;
        }

        static bool Running(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (endOfFrame ? c.endOfFrame : Ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Frame(float dt)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;

            foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
                if (Running(b) && b.awoken && !b.started) { b.started = true; CallMessage(b, "Start"); }
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
                if (Running(b) && b.started) CallMessage(b, "Update");

            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(i);
                if (i.target) CallMessage(i.target, i.method);
            }

            RunCoroutines(false);

            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress rises by a fixed 0.3 per frame and stops at 0.9 (0.3, 0.6, 0.9 after
                // three frames), unlike Unity, where progress follows the actual loading work. The
                // scene switches only once allowSceneActivation is set.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation && op.scene != null && pendingScene == null)
                {
                    loads.Remove(op);
                    pendingScene = op.scene;
                    pendingLoad = op;
                }
            }

            foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
                if (Running(b) && b.started) CallMessage(b, "OnGUI");

            RunCoroutines(true);

            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            keysDown.Clear();

            if (pendingScene != null)
            {
                Scene s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        internal static Scene FindScene(Func<Scene, bool> match, object key)
        {
            Scene s = scenes.FirstOrDefault(match);
            if (s == null) Write("Error: Level '" + key + "' couldn't be loaded because it has not been added to the build settings.", true);
            return s;
        }

        internal static void LoadScene(Scene s)
        {
            foreach (GameObject go in objects.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
            Application.loadedLevel = s.index;
            Application.loadedLevelName = s.name;
            if (pendingLoad != null) { pendingLoad.progress = 1; pendingLoad.isDone = true; pendingLoad = null; }
            Write("Scene loaded: " + s.name, false);
            s.build();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear();
            components.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            toDestroy.Clear();
            scenes.Clear();
            keysDown.Clear();
            lock (log) { log.Clear(); errors.Clear(); }
            pendingScene = null;
            pendingLoad = null;
            frame = 0;
            Time.time = Time.unscaledTime = Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.loadedLevel = 0;
            Application.loadedLevelName = null;
            Application.quitRequested = false;
            RenderSettings.skybox = null;
        }
    }
}
