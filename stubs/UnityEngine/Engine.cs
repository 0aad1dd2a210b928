// Stand-in for the Unity engine's services and plain components: time, input, scenes, PlayerPrefs, physics, media and UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static KeyCode? pressed, down;

        /// <summary>True during the one frame after the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => down == key;
        public static void Press(KeyCode key) => pressed = key;

        internal static void NextFrame() => (down, pressed) = (pressed, null);
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;

        /// <summary>
        /// Quit only sets hasQuit, which the host's loop checks. Unity's Quit ends the player and
        /// is ignored in the editor.
        /// </summary>
        public static void Quit() => hasQuit = true;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static float GetStreamProgressForLevel(int levelIndex) => SceneManager.scenes.ContainsKey(levelIndex) ? 1 : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Int and float values, kept in a text file by Save and read back on the next run.</summary>
    public static class PlayerPrefs
    {
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        public static string path
        {
            get => file;
            set => (file, values) = (value, null);
        }

        public static IReadOnlyDictionary<string, object> all => Values;

        static Dictionary<string, object> Values => values ??= !File.Exists(file) ? new() : File.ReadAllLines(file)
            .Select(line => line.Split('\t'))
            .ToDictionary(p => p[0], p => p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)int.Parse(p[2]));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.GetValueOrDefault(key) is int value ? value : 0;
        public static float GetFloat(string key) => Values.GetValueOrDefault(key) is float value ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file,
            Values.Select(p => $"{p.Key}\t{(p.Value is float ? "f" : "i")}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
    }

    public class SerializeField : Attribute { }

    /// <summary>Named by the scripts' using aliases only.</summary>
    public static class Random { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>An axis-aligned box of this size around its object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        public AudioClip clip;
        public bool isPlaying => playing && !paused;

        public void Play() => (playing, paused) = (true, false);
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
    }

    /// <summary>Remembers the clip it was last told to play.</summary>
    public class Animation : Behaviour
    {
        public string playing { get; private set; }

        /// <summary>
        /// CrossFade only records the name and ignores fadeLength, whereas Unity's blends over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => playing = animation;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
        internal Action place;
    }

    /// <summary>Scenes are registered by build index and name with the code that places their objects; a load happens at the end of the frame.</summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<int, Scene> scenes = new();
        internal static Scene? pending;
        internal static Scene active;

        public static void AddScene(int buildIndex, string name, Action place) => scenes[buildIndex] = new Scene { buildIndex = buildIndex, name = name, place = place };
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = scenes[sceneBuildIndex];
        /// <summary>
        /// A name that was never registered makes First throw here, whereas Unity logs an error and
        /// loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = scenes.Values.First(s => s.name == sceneName);
    }
}
