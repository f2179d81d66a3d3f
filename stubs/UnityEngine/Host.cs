// Stands in for Unity's engine (UnityEngine): scenes, frames, time and saved state. Host is the
// only part that Unity lacks: it runs frames and takes the host's scene builders and assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Unscaled length of one frame, in seconds.</summary>
        public const float FrameLength = 0.02f;

        /// <summary>Registers the builder that makes the named scene's objects when it loads.</summary>
        public static void AddScene(string name, Action build) => SceneManager.builders[name] = build;

        /// <summary>Registers an asset for Resources.Load; a GameObject leaves the scene.</summary>
        public static void AddResource(string path, Object asset)
        {
            Resources.assets[path] = asset;
            if (asset is GameObject g) SceneManager.roots.Remove(g);
        }

        public static void Run(float seconds)
        {
            var frames = Mathf.CeilToInt(seconds / FrameLength);
            for (var i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame: Start where due, Update, coroutines, OnAnimatorIK, then a pending
        /// scene load.</summary>
        public static void Frame()
        {
            // Every frame lasts a fixed FrameLength times timeScale, where Unity measures the real
            // time between frames.
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            var scripts = SceneManager.All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            bool Live(MonoBehaviour m) => m.enabled && m.gameObject.activeInHierarchy;
            foreach (var script in scripts.Where(m => !m.started))
                if (Live(script))
                {
                    script.started = true;
                    script.Call("Start");
                }
            foreach (var script in scripts) if (Live(script) && script.started) script.Call("Update");
            foreach (var routine in SceneManager.routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy) SceneManager.routines.Remove(routine);
                else if (SceneManager.routines.Contains(routine) && Time.frameCount >= routine.frame && Time.now + 1e-6 >= routine.time)
                    SceneManager.Step(routine);
            }
            foreach (var script in scripts) if (Live(script) && script.GetComponent<Animator>()) script.Call("OnAnimatorIK", 0);
            if (SceneManager.pending != null) SceneManager.Load();
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T fallback) => prefs.TryGetValue(key, out var value) && value is T typed ? typed : fallback;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Unity writes the values to disk; this stub keeps them only in memory, so they are lost
        /// when the process ends.
        /// </summary>
        public static void Save() { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;
    }

    public static class Application
    {
        /// <summary>
        /// This stub prints the URL instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => SceneManager.roots.ToArray();
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string pending;
        internal static bool building;
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => active;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double time;
            public int frame;
        }

        /// <summary>Runs a routine to its next yield; a WaitForSeconds counts scaled time, anything
        /// else waits a frame.</summary>
        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.routine.MoveNext()) return;
            r.time = Time.now + (r.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            r.frame = Time.frameCount + 1;
            routines.Add(r);
        }

        /// <summary>The old scene's objects and coroutines go; the registered builder, if any,
        /// makes the new one's, which then wake.</summary>
        internal static void Load()
        {
            active = new Scene { name = pending };
            pending = null;
            routines.Clear();
            roots = new List<GameObject>();
            building = true;
            try { if (builders.TryGetValue(active.name, out var build)) build(); }
            finally { building = false; }
            foreach (var root in roots.ToList()) root.Wake();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static IEnumerable<GameObject> All()
        {
            IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
            return roots.ToList().SelectMany(Tree);
        }
    }
}
