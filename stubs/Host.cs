// The stand-in's host side (not Unity): what the Unity player does around the game's scripts. It keeps the
// scene, runs the frames in Unity's order, takes a player's input, builds scenes through the example's
// builder and logs what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public int frame; }
        public class Drawing { public string kind, label; public Rect rect; public override string ToString() => $"{kind} \"{label}\" at {rect}"; }

        /// <summary>Builds scene number N (Application.LoadLevel calls it); SceneNames maps names to numbers.</summary>
        public static Action<int> BuildScene;
        public static string[] SceneNames = new string[0];
        public static float FrameTime = 0.02f;
        /// <summary>Like Unity's console: a script's exception is logged and the frame goes on. Off, it is thrown.</summary>
        public static bool CatchErrors;
        public static Action<string> Echo;
        public static readonly List<string> Output = new List<string>();
        public static List<Drawing> Screen = new List<Drawing>();
        public static bool HasQuit;
        /// <summary>The file that keeps the saved game (PlayerPrefs) between starts; none keeps it in memory.</summary>
        public static string PrefsFile;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static List<Touch> touches = new List<Touch>();
        internal static Vector2? tap;
        internal static bool building;
        internal static int pendingLevel = -1;
        /// <summary>
        /// Seeded with a fixed value, so each run draws the same numbers; Unity seeds its generator
        /// differently at each start.
        /// </summary>
        internal static System.Random random = new System.Random(1);
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Log(string line) { Output.Add(line); Echo?.Invoke(line); }

        public static void Reset(int seed = 1)
        {
            Unload();
            keysDown.Clear(); touches.Clear();
            Output.Clear(); Screen.Clear();
            tap = null; pendingLevel = -1; HasQuit = false; random = new System.Random(seed);
            Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            AudioListener.pause = false; AudioListener.volume = 1;
            PlayerPrefs.Open(PrefsFile);
            GoogleMobileAdsScript.interstitial = new InterstitialAd();
            GoogleMobileAdsScript.bannerView = new BannerView();
        }

        public static GameObject Prefab(GameObject go) { go.asset = true; return go; }

        /// <summary>Unloads every object and builds scene N, then wakes it as Unity does after loading.</summary>
        public static void Load(int level)
        {
            Unload();
            Application.loadedLevel = level;
            Log("level loaded: " + (level < SceneNames.Length ? SceneNames[level] : level.ToString()));
            building = true;
            try { BuildScene(level); } finally { building = false; }
            foreach (var go in Live())
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && go.Live) Wake(b);
            foreach (var source in Live().Select(go => go.audio).Where(a => a != null && a.enabled && a.playOnAwake)) source.Play();
        }
        public static void Load(string scene) => Load(Array.IndexOf(SceneNames, scene));

        static void Unload()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear();
        }

        public static IEnumerable<GameObject> Live() => objects.Where(go => go.Live).ToList();
        static IEnumerable<MonoBehaviour> Running() => Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.Live;

        /// <summary>One frame: Start, Update, Invoke and coroutines, physics, LateUpdate, OnGUI, then the end-of-frame work.</summary>
        public static void Frame()
        {
            // Each frame lasts FrameTime scaled by timeScale, so time advances the same way in
            // every run, unlike Unity's measured frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            StartNew();
            foreach (var b in Running()) if (b.started && Runs(b)) Call(b, "Update");
            foreach (var i in invokes.ToList())
            {
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat < 0 || i.target.destroyed) invokes.Remove(i); else i.due += i.repeat;
                if (!i.target.destroyed) Call(i.target, i.method);
            }
            foreach (var r in routines.ToList())
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < Time.frameCount && r.due <= Time.time) { routines.Remove(r); Advance(r); }
            // Gravity and drag move bodies once per frame after Update and coroutines, with no
            // collisions resolved; Unity steps physics on a fixed timestep ahead of Update.
            foreach (var body in Live().Select(go => go.rigidbody).Where(rb => rb != null && rb.useGravity))
            {
                body.velocity.y -= 9.81f * Time.deltaTime;
                body.velocity = body.velocity * (1f / (1f + body.drag * Time.deltaTime));
                body.transform.position += body.velocity * Time.deltaTime;
            }
            StartNew();
            foreach (var b in Running()) if (Runs(b)) Call(b, "LateUpdate");
            Screen.Clear();
            StartNew();
            // OnGUI runs once per behaviour per frame here, while Unity calls it for each GUI
            // event, with at least a layout and a repaint pass each frame.
            foreach (var b in Running()) if (Runs(b)) { GUI.matrix = Matrix4x4.identity; Call(b, "OnGUI"); }
            tap = null;
            keysDown.Clear();
            touches = touches.Where(t => t.phase != TouchPhase.Ended)
                .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToList();
            foreach (var o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; Load(level); }
        }

        // As in Unity, a behaviour's Start runs before its first Update, LateUpdate or OnGUI.
        static void StartNew()
        {
            foreach (var b in Running()) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
        }

        public static void Wait(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame(); }
        public static void Tap(float x, float y) { tap = new Vector2(x, y); Frame(); }
        public static void Key(KeyCode key) { keysDown.Add(key); Frame(); }
        // Typed points are screen points from the top left; Unity's touches count y from the bottom.
        public static void TouchDown(float x, float y) { touches = new List<Touch> { new Touch { position = new Vector2(x, UnityEngine.Screen.height - y), phase = TouchPhase.Began } }; Frame(); }
        public static void TouchMove(float x, float y)
        {
            var to = new Vector2(x, UnityEngine.Screen.height - y);
            touches = touches.Select(t => new Touch { fingerId = t.fingerId, deltaPosition = to - t.position, position = to, phase = TouchPhase.Moved }).ToList();
            Frame();
        }
        public static void TouchUp() { touches = touches.Select(t => { t.phase = TouchPhase.Ended; t.deltaPosition = Vector2.zero; return t; }).ToList(); Frame(); }

        /// <summary>The other object's collider enters the trigger; as in Unity, only a collider marked isTrigger receives it.</summary>
        public static bool Trigger(GameObject trigger, GameObject other)
        {
            var collider = trigger.GetComponent<Collider>();
            if (collider == null || !collider.isTrigger) return false;
            foreach (var b in trigger.components.OfType<MonoBehaviour>().ToList())
                if (Runs(b)) Call(b, "OnTriggerEnter", other.GetComponent<Collider>());
            Frame();
            return true;
        }

        /// <summary>Presses a uGUI button (or fires an animation event) by the name its listeners answer to.</summary>
        public static bool Press(string name)
        {
            var go = Live().FirstOrDefault(o => o.components.OfType<HostButton>().Any(h => (h.key ?? o.name) == name));
            if (go == null) return false;
            foreach (var h in ComponentsOf<HostButton>(go).Where(h => (h.key ?? go.name) == name)) h.Click();
            Frame();
            return true;
        }
        public static IEnumerable<T> ComponentsOf<T>(GameObject go) => go.components.OfType<T>().ToList();

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (on) Wake(b); else if (b.awoken && b.enabled) Call(b, "OnDisable");
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = target.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return null;
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour owner) StartCoroutine(owner, e);
                return result;
            }
            catch (TargetInvocationException ex) when (CatchErrors)
            {
                Log($"error in {target.GetType().Name}.{name}: {ex.InnerException.GetType().Name}: {ex.InnerException.Message}");
                return null;
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
            return new Coroutine();
        }
        static void Advance(Routine r)
        {
            if (!r.body.MoveNext()) return;
            // Only WaitForSeconds sets a delay; any other yielded value, such as a nested
            // coroutine or an end-of-frame wait, resumes on the next frame instead of waiting as
            // Unity does.
            r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            r.frame = Time.frameCount;
            routines.Add(r);
        }

        static void Remove(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (!(o is GameObject go)) { o.destroyed = true; return; }
            if (go.Live) Activate(go, false);
            go.transform.SetParent(null, true);
            Mark(go);
        }
        static void Mark(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) Mark(child.gameObject);
        }

        /// <summary>Instantiate: copies the whole hierarchy, names the copy "X(Clone)" and points references inside it at the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            var copy = CopyTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map);
            building = wasBuilding;
            copy.name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            if (!building && copy.Live) Activate(copy, true);
            return map[original];
        }
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            CopyFields(source, go, typeof(GameObject), map);
            return go;
        }
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
                case object x when x.GetType().IsClass && x.GetType().IsSerializable && !(x is string):
                    var fresh = Activator.CreateInstance(x.GetType(), true);
                    CopyFields(x, fresh, x.GetType(), map);
                    return fresh;
                default: return value;
            }
        }
    }

    /// <summary>Host side: a uGUI button's OnClick listener, or an animation event, as the inspector wires it.</summary>
    public class HostButton : MonoBehaviour
    {
        public string key;
        public Object target;
        public string method;
        public object argument;

        public void Click()
        {
            if (argument == null) Host.Call(target, method);
            else Host.Call(target, method, argument);
        }
    }
}
