// Stand-in for the Unity engine's player loop and services: frames, coroutines, scene loading,
// Application, PlayerPrefs, Input, Time, Debug, Handheld, Camera and AudioSource.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the engine does between the scripts: the host calls Frame.</summary>
    public static class Engine
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static double clock;

        /// <summary>The loaded scene's objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Moves the scaled clock by seconds times Time.timeScale, then runs one frame.</summary>
        public static void Frame(float seconds)
        {
            clock += seconds * Time.timeScale;
            SceneManager.LoadPending();
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.awoken).ToList()).Count > 0)
                foreach (var b in fresh)
                {
                    b.awoken = true;
                    // Awake runs in the next Frame here, not as soon as the component is added or
                    // activated, as it does in Unity.
                    Call(b, "Awake");
                }
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours()) Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (c.owner && c.due <= clock + 1e-4) Step(c);
            coroutines.RemoveAll(c => !c.owner);
            Input.pressed = null;
        }

        /// <summary>Empties the scene and puts the clock, time scale and input back as at start.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(o => o.Remove());
            coroutines.Clear();
            clock = 0;
            Time.timeScale = 1;
            Input.pressed = null;
            Application.hasQuit = false;
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.routine.MoveNext()) return;
            c.due = clock + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            coroutines.Add(c);
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour b, string method)
        {
            if (b) b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Always Android, whatever the host runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool hasQuit { get; internal set; }

        public static void LoadLevel(int index) => SceneManager.pending = index;
        public static void LoadLevel(string name) => LoadLevel(SceneManager.IndexOf(name));
        /// <summary>
        /// Loads as LoadLevel does and returns nothing, unlike Unity, which returns an
        /// AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(int index) => LoadLevel(index);
        /// <summary>
        /// Only prints the URL; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            hasQuit = true;
        }
    }

    /// <summary>Kept in a file in the working directory, so settings and progress last between runs.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Writes to disk on every SetInt, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(path);
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? pressed;

        /// <summary>For the host: the key is down during the next frame.</summary>
        public static void Press(KeyCode key) => pressed = key;

        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum AndroidActivityIndicatorStyle { Small }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Console.WriteLine("Activity indicator style " + style);
        public static void StartActivityIndicator() => Console.WriteLine("Activity indicator started");
    }

    public class Camera : Component
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// These print a line and play no sound.
        /// </summary>
        public void Play() => Console.WriteLine(name + ": Play");
        public void Pause() => Console.WriteLine(name + ": Pause");
        public void Stop() => Console.WriteLine(name + ": Stop");
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scenes a host builds in code, by index and name.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static int? pending;

        public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

        internal static int IndexOf(string name) => scenes.First(s => s.Value.name == name).Key;

        /// <summary>Old objects go, the scene's builder runs, and the load is printed.</summary>
        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            Engine.objects.ToList().ForEach(o => o.Remove());
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            scenes[index].build();
            Console.WriteLine("Scene " + scenes[index].name + " loaded");
        }
    }
}
