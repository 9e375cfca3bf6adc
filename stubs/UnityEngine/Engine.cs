// Stand-in for the Unity engine's player loop (UnityEngine): life-cycle messages, Invoke, coroutines, scenes,
// destruction, Time, Application, Debug and PlayerPrefs. The host (example/) registers scenes and ticks frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class InvokeEntry { public MonoBehaviour target; public string method; public float time; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; public int frame; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<Renderer, bool> visible = new Dictionary<Renderer, bool>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int building;
        static string pendingLoad;
        static AsyncOperation pendingAsync;
        static string pendingAsyncScene;

        public static string LoadedScene { get; private set; }
        public static float FrameTime = 1f / 30f;

        public static void RegisterScene(string name, Action build) { scenes.RemoveAll(s => s.Key == name); scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // Destroys every object and forgets the frame state, for a fresh start (tests).
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); invokes.Clear(); routines.Clear(); toDestroy.Clear(); visible.Clear(); touching.Clear();
            pendingLoad = null; pendingAsync = null; LoadedScene = null;
            Time.ResetClock(); Input.Clear(); GUILayout.Clear(); AudioListener.volume = 1f;
        }

        // Builds the named scene now: old objects go (but those kept by DontDestroyOnLoad), the builder runs, then Awake.
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && !go.persistent && !go.isPrefab && !go.destroyed) DestroyNow(go);
            LoadedScene = name;
            int first = objects.Count;
            building++;
            try { scenes[index].Value(); } finally { building--; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (!go.InPrefab && go.activeInHierarchy) Awaken(go);
            foreach (MonoBehaviour mb in Behaviours().ToList()) Call(mb, "OnLevelWasLoaded", index);
        }

        internal static void RequestLoad(string name) { pendingLoad = name; }
        internal static AsyncOperation RequestLoadAsync(string name) { pendingAsyncScene = name; pendingAsync = new AsyncOperation(); return pendingAsync; }

        public static void MakePrefab(GameObject go) { go.isPrefab = true; }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.InPrefab).ToList(); }
        internal static IEnumerable<Object> FindAll(Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return LiveObjects().Where(g => g.activeInHierarchy).Cast<Object>();
            return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.AllComponents()).Where(type.IsInstanceOfType).Cast<Object>();
        }
        public static IEnumerable<T> All<T>() { return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.AllComponents()).OfType<T>(); }
        static IEnumerable<MonoBehaviour> Behaviours() { return All<MonoBehaviour>(); }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (building == 0 && go.activeInHierarchy && !go.InPrefab) AwakeComponent(c);
        }

        static void AwakeComponent(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            c.OnEngineEnable();
            if (c is MonoBehaviour mb)
            {
                Call(mb, "Awake");
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        static void Awaken(GameObject root)
        {
            foreach (Transform t in root.transform.Descendants(true))
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.AllComponents()) AwakeComponent(c);
        }

        internal static void ActivationChanged(GameObject root, bool nowActive)
        {
            if (building > 0 || root.InPrefab) return;
            foreach (Component c in root.AllComponents())
            {
                if (nowActive)
                {
                    if (!c.awoken) AwakeComponent(c);
                    else { c.OnEngineEnable(); if (c is MonoBehaviour mb && mb.enabled) Call(mb, "OnEnable"); }
                }
                else if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    StopCoroutines(mb);
                }
            }
            // Children that are inactive themselves stay as they were.
            foreach (Transform child in root.transform.children.ToList())
                if (child.gameObject.activeSelf && !child.gameObject.destroyed) ActivationChanged(child.gameObject, nowActive);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            methods[key] = found;
            return found;
        }

        // Calls a message on one component: with the argument when the method takes one, else without.
        internal static bool Call(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 1) ?? FindMethod(c.GetType(), name, 0);
            if (m == null || c.destroyed) return false;
            object result;
            try { result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return true; }
            if (name == "Start" && result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
            return true;
        }

        internal static bool Send(GameObject go, string name, object arg, bool onlyEnabled)
        {
            bool received = false;
            foreach (Component c in go.AllComponents())
                if (c is MonoBehaviour mb && (!onlyEnabled || mb.enabled)) received |= Call(mb, name, arg);
            return received;
        }

        // Sends a message to every live object, as the engine does for application events.
        public static void Broadcast(string name, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList()) Call(mb, name, arg);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + delay });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method) { invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method)); }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, body = routine, frame = Time.frameCount };
            routines.Add(r);
            Advance(r);
        }
        internal static void StopCoroutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == (object)owner); }

        // Runs the routine to its next yield: null waits a frame, WaitForSeconds until that much game time has passed.
        static void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject != null && mb.gameObject.activeInHierarchy && !mb.gameObject.InPrefab; }

        // Calls Start on the awake, enabled behaviours that have not started (and on those their Start makes).
        static void StartPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = Behaviours().Where(mb => mb.awoken && !mb.started && mb.enabled).ToList();
                if (pending.Count == 0) break;
                foreach (MonoBehaviour mb in pending)
                    if (!mb.started && mb.enabled && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
            }
        }

        // One frame of the player loop.
        public static void Step(float dt)
        {
            // FixedUpdate is never called in this stub, and no physics step runs. Unity's player
            // loop calls FixedUpdate at a fixed timestep before Update.
            Time.Advance(dt);
            Physics.UpdateTriggers(touching);
            StartPending();
            // A behaviour enabled during Update gets its first Update next frame, as in Unity.
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.started && m.enabled).ToList())
                if (mb.enabled && Alive(mb)) Call(mb, "Update");
            foreach (InvokeEntry i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.target.destroyed) continue;
                MethodInfo m = FindMethod(i.target.GetType(), i.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                try { m.Invoke(i.target, null); } catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            }
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame < Time.frameCount && Alive(r.owner) && Time.time >= r.until) Advance(r);
            // Behaviours made or enabled during Update, Invoke or a coroutine start before the frame ends, as in Unity.
            StartPending();
            // The playing clips pose their transforms after Update and before LateUpdate, as in Unity.
            foreach (Animation a in All<Animation>().ToList()) a.Tick(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.started).ToList())
                if (mb.enabled && Alive(mb)) Call(mb, "LateUpdate");
            foreach (AudioSource a in All<AudioSource>().ToList()) a.Tick(Time.deltaTime);
            foreach (ParticleSystem p in All<ParticleSystem>().ToList()) p.Tick(Time.deltaTime);
            UpdateVisibility();
            GUILayout.BeginFrame();
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.started).ToList())
                if (mb.enabled && Alive(mb)) Call(mb, "OnGUI");
            GUILayout.EndFrame();
            foreach (Object d in toDestroy.ToList()) { toDestroy.Remove(d); DestroyNow(d); }
            Input.EndFrame();
            if (pendingAsync != null)
            {
                // Async loading here is only a counter. Progress rises by a quarter each frame, so
                // the scene is built at the end of the fourth Step after the request. In Unity,
                // progress follows the real loading work.
                pendingAsync.progress = Math.Min(1f, pendingAsync.progress + 0.25f);
                if (pendingAsync.progress >= 1f) { pendingLoad = pendingAsyncScene; pendingAsync = null; }
            }
            if (pendingLoad != null) { string scene = pendingLoad; pendingLoad = null; LoadScene(scene); }
        }

        public static void Run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds - FrameTime / 2;
            do Step(FrameTime); while (Time.realtimeSinceStartup < end);
        }

        static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            foreach (Renderer r in visible.Keys.ToList())
                if (r.destroyed || !r.gameObject.activeInHierarchy) visible.Remove(r);
            foreach (Renderer r in All<Renderer>().ToList())
            {
                bool now = r.enabled && cam != null && cam.Sees(r.bounds.center);
                visible.TryGetValue(r, out bool was);
                if (now == was) continue;
                visible[r] = now;
                Send(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible", null, false);
            }
        }

        internal static void DestroyLater(Object obj) { if (obj) toDestroy.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.InPrefab)
                {
                    go.SetActive(false);
                    go.activeSelfValue = true;
                }
                foreach (Transform t in go.transform.Descendants(true).Reverse().ToList())
                    foreach (Component c in t.gameObject.AllComponents().ToList()) DestroyComponent(c, false);
                foreach (Transform t in go.transform.Descendants(true).ToList()) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            else if (obj is Component c) DestroyComponent(c, true);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool alone)
        {
            if (c is Transform && alone) return;
            if (alone && c is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
            if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour m) { CancelInvoke(m, null); StopCoroutines(m); }
            if (alone) c.gameObject.components.Remove(c);
        }
    }

    public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class AsyncOperation { public float progress { get; internal set; } }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// In this stub the value advances by the unscaled frame step passed to Step, so it is
        /// simulated time. Unity reads the real clock instead.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale; time += deltaTime; realtimeSinceStartup += dt;
        }
        internal static void ResetClock() { time = deltaTime = realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Engine.LoadedScene; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }
        /// <summary>
        /// Quit and OpenURL only print a line here. Unity's Quit exits the player, and OpenURL
        /// opens the address with the system's handler.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// All three methods write plain text to standard output, and warnings and errors are
        /// marked only by a prefix. Unity sends messages to its console and log with a severity
        /// level and a stack trace.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // Values kept in memory; Save writes them to the file the host chose, so they survive a restart.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value; values.Clear();
                if (path == null || !File.Exists(path)) return;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        /// <summary>
        /// Values reach disk only when Save is called and FilePath is set, and with no FilePath
        /// they last only for the process. Unity keeps PlayerPrefs in platform storage and also
        /// writes them when the application quits.
        /// </summary>
        public static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Key) + "\t"
                + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
    }
}
