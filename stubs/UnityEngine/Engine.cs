// Stand-in for the Unity engine's player loop, scenes, assets and saved settings. Engine is the host's side:
// the program that plays a scene builds it, registers its assets and scenes, and runs it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float at;
            public int frame;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Timed> invokes = new List<Timed>();
        static readonly List<Timed> routines = new List<Timed>();
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<string> buildScenes = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static int activeScene, frameCount;
        internal static string sceneToLoad;
        static bool inFrame;

        /// <summary>What OnGUI drew in the last frame, one label a control.</summary>
        public static IReadOnlyList<string> Drawn => GUI.drawn;

        /// <summary>Queues a click at a GUI point, seen by the next frame's GUI.Button calls.</summary>
        public static void Click(Vector2 point) => GUI.clicks.Add(point);

        /// <summary>Adds a scene to the build, with what fills it when it loads.</summary>
        public static void AddScene(string name, Action build = null)
        {
            buildScenes.Add(name);
            if (build != null)
                builders[name] = build;
        }

        /// <summary>Registers an asset for Resources; it leaves the scene and gets no messages.</summary>
        public static void AddAsset(string path, Object asset)
        {
            GameObject root = (asset as Component)?.gameObject ?? asset as GameObject;
            if (root != null)
                foreach (GameObject g in Tree(root))
                {
                    g.inScene = false;
                    scene.Remove(g);
                    pending.RemoveAll(c => c.gameObject == g);
                }
            Resources.assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        /// <summary>Starts an empty world: no objects, assets, scenes or saved settings, at time 0.</summary>
        public static void Reset()
        {
            foreach (Object o in scene.SelectMany(g => g.components.Append<Object>(g)))
                o.destroyed = true;
            foreach (IList list in new IList[] { scene, invokes, routines, pending, doomed, buildScenes, Resources.assets, GUI.clicks })
                list.Clear();
            builders.Clear();
            PlayerPrefs.values.Clear();
            activeScene = 0;
            sceneToLoad = null;
            inFrame = false;
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>Runs one frame of the given length, as Unity's player loop does.</summary>
        public static void Frame(float deltaTime)
        {
            inFrame = true;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Component[] waking = pending.ToArray();
            pending.Clear();
            foreach (Component c in waking)
            {
                c.deferred = false;
                Refresh(c);
            }
            foreach (Component c in Live())
                if (!c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            // Only Update, LateUpdate and OnGUI are sent. Unlike Unity's loop, no FixedUpdate or
            // physics step runs, so contacts come only through SendMessage.
            Send("Update");
            foreach (Timed t in invokes.Where(t => t.at <= Time.time).ToList())
            {
                invokes.Remove(t);
                if (t.owner)
                    Call(t.owner, t.method);
            }
            foreach (Timed t in routines.Where(t => t.at <= Time.time && t.frame < frameCount).ToList())
                Step(t);
            Send("LateUpdate");
            GUI.drawn.Clear();
            // OnGUI is sent once a frame here; Unity may call it several times a frame, once for
            // each GUI event.
            Send("OnGUI");
            GUI.clicks.Clear();
            while (doomed.Count > 0)
            {
                Object[] now = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in now)
                    Kill(o);
            }
            inFrame = false;
            frameCount++;
            if (sceneToLoad != null)
                LoadScene();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            scene.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(c => c.live && !c.dying);

        static void Send(string message)
        {
            foreach (MonoBehaviour c in Live())
                if (c.started && c.live)
                    Call(c, message);
        }

        static void LoadScene()
        {
            activeScene = buildScenes.IndexOf(sceneToLoad);
            sceneToLoad = null;
            foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.keep).ToArray())
                Kill(g);
            if (builders.TryGetValue(buildScenes[activeScene], out Action build))
                build();
        }

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(t => Tree(t.gameObject)));

        // A message reaches a script's own method of that name, public or not, that takes its argument or none.
        internal static void Call(Component c, string message, object arg = null)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == message && x.GetParameters().Length <= (arg == null ? 0 : 1))
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }

        // What the host built outside a frame wakes at the start of the next one; what a frame builds, at once.
        internal static void Wake(Component c)
        {
            if (!c.gameObject.inScene)
                return;
            if (inFrame)
                Refresh(c);
            else
            {
                c.deferred = true;
                pending.Add(c);
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject g in Tree(root).ToArray())
                foreach (Component c in g.components.ToArray())
                    Refresh(c);
        }

        // Awake once the object is first active, then OnEnable or OnDisable as the component comes alive or goes.
        internal static void Refresh(Component c)
        {
            GameObject g = c.gameObject;
            if (c.deferred || c.destroyed || !g.inScene)
                return;
            if (!c.awoken && g.activeInHierarchy)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            bool live = c.awoken && g.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
            if (live != c.live)
            {
                c.live = live;
                Call(c, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Step(Timed t)
        {
            routines.Remove(t);
            if (!t.owner || !t.routine.MoveNext())
                return;
            t.at = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
            t.frame = frameCount;
            routines.Add(t);
        }

        internal static void Doom(Object o)
        {
            if (!o)
                return;
            o.dying = true;
            if (o is GameObject root)
                foreach (Component c in Tree(root).SelectMany(g => g.components))
                    c.dying = true;
            doomed.Add(o);
        }

        static void Kill(Object o)
        {
            if (o.destroyed)
                return;
            if (o is Component c)
            {
                if (c.live)
                {
                    c.live = false;
                    Call(c, "OnDisable");
                }
                if (c.awoken)
                    Call(c, "OnDestroy");
                c.destroyed = true;
                if (!(o is Transform))
                    c.gameObject.components.Remove(c);
                return;
            }
            var root = (GameObject)o;
            GameObject[] tree = Tree(root).ToArray();
            foreach (Component each in tree.SelectMany(g => g.components).ToArray())
                Kill(each);
            root.transform.parent?.children.Remove(root.transform);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                scene.Remove(g);
            }
        }

        // Copies the object's whole hierarchy; references inside it point at the copies, as a prefab's do.
        // The copies wake once their fields are set.
        internal static Object Clone(Object original)
        {
            GameObject root = (original as Component)?.gameObject ?? (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(root, null, map);
            copy.name = root.name + "(Clone)";
            // Every instance field is copied, private ones too, whereas Unity's Instantiate
            // carries over only serialized fields.
            foreach (KeyValuePair<Object, Object> pair in map)
                for (Type t = pair.Key.GetType(); pair.Key is Component && !(pair.Key is Transform) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            foreach (GameObject g in Tree(copy))
                g.inScene = true;
            foreach (Component c in Tree(copy).SelectMany(g => g.components).ToArray())
                Wake(c);
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = g.tag, active = g.active, inScene = false };
            copy.transform.SetParent(parent);
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            copy.transform.localScale = g.transform.localScale;
            foreach (Component c in g.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in g.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Runtime listeners and delegates are not part of a prefab, so a copy starts without them.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case Events.UnityEventBase e:
                    return Activator.CreateInstance(e.GetType());
                case Delegate _:
                    return null;
                default:
                    return value;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        // A prefab answers for any of its components' types, as Unity's do.
        static Object As(Object asset, Type type) =>
            type.IsInstanceOfType(asset) ? asset : (asset as GameObject)?.GetComponent(type);

        public static Object Load(string path, Type type) =>
            assets.Where(a => a.Key == path).Select(a => As(a.Value, type)).FirstOrDefault(a => a != null);

        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => As(a.Value, typeof(T))).OfType<T>().ToArray();
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Reset clears them, while Unity keeps PlayerPrefs between
        /// runs. Only ints are held here; Unity also stores floats and strings.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class GUI
    {
        internal static readonly List<Vector2> clicks = new List<Vector2>();
        internal static readonly List<string> drawn = new List<string>();
        public static void Box(Rect position, string text) => drawn.Add(text);

        /// <summary>
        /// Only points queued by Engine.Click count as presses, whereas Unity reacts to real mouse
        /// input.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            return clicks.Any(position.Contains);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Engine.buildScenes.ElementAtOrDefault(buildIndex);
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = Engine.buildScenes[sceneBuildIndex];
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
