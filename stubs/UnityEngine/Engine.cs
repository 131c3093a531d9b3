// Stand-in for the Unity engine: the player loop, scenes and the host's entries (build list, frames, keys, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Routine
        {
            internal IEnumerator enumerator;
            internal int frame;
            internal double until;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static string[] buildList = new string[0];
        internal static Scene activeScene;
        internal static bool loading;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static int frameCount;
        static double scaledTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void SetBuildList(params string[] scenes) => buildList = scenes;

        public static void PressKey(KeyCode key) => pressed.Add(key);

        // One frame: Start where due, Update, coroutines, LateUpdate, on active and enabled behaviours.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.frameSeconds = seconds;
            scaledTime += Time.deltaTime;
            keysDown.UnionWith(pressed);
            pressed.Clear();
            foreach (var behaviour in Running())
            {
                if (behaviour.started || !Runs(behaviour)) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Running()) if (Runs(behaviour) && behaviour.started) Call(behaviour, "Update");
            foreach (var behaviour in Running())
                foreach (var routine in behaviour.routines.ToArray())
                    if (Runs(behaviour) && behaviour.routines.Contains(routine) && routine.frame < frameCount && scaledTime + 1e-6 >= routine.until)
                        Step(behaviour, routine);
            foreach (var behaviour in Running()) if (Runs(behaviour) && behaviour.started) Call(behaviour, "LateUpdate");
            keysDown.Clear();
        }

        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            Time.frameSeconds = 0;
            scaledTime = 0;
            pressed.Clear();
            buildList = new string[0];
            activeScene = default;
            SceneManager.ClearHandlers();
            Application.ClearHandlers();
        }

        static MonoBehaviour[] Running() => behaviours.ToArray();
        static bool Runs(MonoBehaviour behaviour) => behaviour.alive && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Step(MonoBehaviour behaviour, Routine routine)
        {
            if (!routine.enumerator.MoveNext())
            {
                behaviour.routines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            routine.until = scaledTime + (routine.enumerator.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        // Awake on every behaviour whose object is active, unless a scene is being built.
        internal static void AwakeAll()
        {
            // In this stub, Awake for a loaded scene's objects runs only after the sceneLoaded
            // handlers have built them, whereas Unity calls Awake and OnEnable before raising
            // sceneLoaded.
            if (loading) return;
            foreach (var behaviour in Running())
            {
                if (behaviour.awoken || !behaviour.alive || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray()) Disable(behaviour);
        }

        static void Disable(MonoBehaviour behaviour)
        {
            behaviour.routines.Clear();
            // OnDisable is sent here, but nothing sends OnEnable, which Unity calls after Awake
            // and on each activation.
            if (behaviour.awoken && behaviour.enabled) Call(behaviour, "OnDisable");
        }

        /// <summary>
        /// Destruction happens at once and sends no OnDestroy. Unity instead defers Destroy to the
        /// end of the frame and calls OnDestroy.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                var subtree = go.Subtree().ToList();
                subtree.Where(g => g.activeInHierarchy).ToList().ForEach(Disable);
                go.transform.SetParent(null);
                foreach (var g in subtree)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    behaviours.RemoveAll(b => b.gameObject == g);
                }
                return;
            }
            if (obj is MonoBehaviour behaviour)
            {
                if (behaviour.gameObject.activeInHierarchy) Disable(behaviour);
                behaviours.Remove(behaviour);
            }
            if (obj is Component component) component.gameObject.components.Remove(component);
            obj.destroyed = true;
        }

        // Instantiate: the object, its children and their components, fields copied; Awake on the clones.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = CopyTree(original, parent);
            AwakeAll();
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            // MemberwiseClone copies fields shallowly, so references into the original's tree
            // still point at the original, whereas Unity redirects them to the clones.
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                    behaviour.routines = new List<Routine>();
                    behaviours.Add(behaviour);
                }
            }
            foreach (var child in original.transform.children.ToArray()) CopyTree(child.gameObject, copy.transform);
            return copy;
        }

        // A message by name, public or private, the most derived one.
        internal static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method is null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Load(int index, object asked)
        {
            if (index < 0 || index >= buildList.Length)
            {
                Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            // The load finishes inside this call, whereas Unity's LoadScene completes in the next
            // frame.
            foreach (var go in objects.Where(g => g.transform.parent is null && !g.keep).ToArray()) Destroy(go);
            activeScene = new Scene(buildList[index], index);
            loading = true;
            try
            {
                SceneManager.RaiseLoaded(activeScene);
            }
            finally
            {
                loading = false;
            }
            AwakeAll();
        }
    }

    public static class Time
    {
        internal static float frameSeconds;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => frameSeconds * timeScale;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// This never reports Android, unlike Unity on that platform, so game code that checks for
        /// Android never takes that branch here.
        /// </summary>
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static void Quit() => quitting?.Invoke();
        internal static void ClearHandlers() => quitting = null;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and emptied by Reset, whereas Unity's PlayerPrefs persist
        /// across runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public readonly struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager
    {
        // Raised once the old scene's objects are gone: the host builds the new scene's objects here.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Engine.activeScene;
        public static void LoadScene(string sceneName) => Engine.Load(Array.IndexOf(Engine.buildList, sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex, sceneBuildIndex);
        /// <summary>
        /// This loads synchronously and returns nothing, unlike Unity's LoadSceneAsync, which
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
        internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
