// Stand-in for the Unity engine's value types, assets, components and static services: only the
// members the scripts and the player call, doing their work in plain .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class HideInInspector : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 1f / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Only logs the URL, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open " + url); }
    }

    // Kept in a file in the working folder, so a saved game is there at the next start.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> all()
        {
            if (prefs == null)
                prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            return prefs;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return all().TryGetValue(key, out string value) ? value : defaultValue;
        }
        public static void SetString(string key, string value) { all()[key] = value; }
        public static void DeleteAll() { all().Clear(); }
        public static void Save() { File.WriteAllLines(file, all().Select(p => p.Key + "=" + p.Value)); }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Assets are blank named placeholders; a text asset holds its file's text.
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            // Only a file named path plus .xml in a Resources folder beside the program is found,
            // and it is always made into a TextAsset. Loading a Sprite, AudioClip or other type
            // therefore gives null, whereas Unity returns that asset.
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }

    public class SpriteRenderer : Component { public Sprite sprite; }

    public class Collider2D : Behaviour { }

    public class Animator : Component
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying;
        public AudioClip last_clip;
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false when the clip ends.
        /// PlayOneShot only records the clip.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { last_clip = clip; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Font font;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.load(sceneName); }
    }
}

// Named in a script's using line; nothing of it is called.
namespace UnityEngine.Networking { }
