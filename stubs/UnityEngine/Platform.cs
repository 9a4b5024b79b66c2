// Stand-in for the Unity engine's platform services: time, input, screen, camera, application,
// logging, resources, player preferences, sprites and textures, web loads, sound, animation and
// particles. Sound, animation and particles keep their play state; nothing is heard or drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public Vector2 position; public TouchPhase phase; }

    public static class Input
    {
        public static int touchCount => Host.touches.Count;
        public static Touch GetTouch(int i) => Host.touches[i];
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reads these values from the display; here they are plain fields set to a fixed
        /// portrait size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                // Unity's Camera.main also requires the Camera component to be enabled; this
                // lookup ignores enabled.
                var go = Host.objects.Find(o => !o.destroyed && o.tag == "MainCamera" && o.activeInHierarchy);
                return go?.GetComponent<Camera>();
            }
        }
        // Orthographic camera at the world origin, looking at the canvases.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0) + transform.position;
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath
        {
            get
            {
                // Unity picks a folder for the platform; here the folder comes from an environment
                // variable, or else from a folder under local application data, and it is created
                // if missing.
                string dir = Environment.GetEnvironmentVariable("WORDGAME_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "wordgame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Unity opens the address in a browser; here it is only printed to standard output.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        /// <summary>
        /// Unity always logs; here Log and LogWarning write to standard error only when this
        /// variable is set, while LogException always writes.
        /// </summary>
        static readonly bool on = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WORDGAME_DEBUG"));
        public static void Log(object message) { if (on) Console.Error.WriteLine(message); }
        public static void LogWarning(object message) => Log(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }

    public static class Resources
    {
        // Text assets are the files in Resources/ beside the program.
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Unity returns null for a missing asset; here a missing Resources folder makes
            // GetFiles throw, and the first file named path with any extension becomes a text
            // asset.
            foreach (string file in Directory.GetFiles(dir, path + ".*"))
                return new TextAsset { name = path, text = File.ReadAllText(file) };
            return null;
        }
        /// <summary>
        /// Empty body: Unity frees the asset, but here nothing happens.
        /// </summary>
        public static void UnloadAsset(Object o) { }
    }

    public static class PlayerPrefs
    {
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, string> Read()
        {
            var d = new Dictionary<string, string>();
            if (System.IO.File.Exists(File))
                foreach (var line in System.IO.File.ReadAllLines(File))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return d;
        }
        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out var v) && int.TryParse(v, out int n) ? n : defaultValue;
        /// <summary>
        /// Unity caches values and saves them later; here every call reads the whole file again and
        /// rewrites it.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var d = Read();
            d[key] = value.ToString();
            var lines = new List<string>();
            foreach (var kv in d) lines.Add(kv.Key + "=" + kv.Value);
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect;
        public Texture2D texture;
        /// <summary>
        /// Unlike Unity, the pivot argument is ignored and not stored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    /// <summary>Loads a picture from a local file address; there is no network here.</summary>
    public class WWW
    {
        public readonly string url;
        /// <summary>
        /// Unity's WWW finishes loading later; here the file is read inside the constructor, so
        /// isDone is true from the start.
        /// </summary>
        public bool isDone = true;
        public string error;
        public Texture2D texture;

        public WWW(string url)
        {
            this.url = url;
            texture = new Texture2D(8, 8) { name = url };
            try
            {
                string path = new Uri(url).LocalPath;
                using (var r = new BinaryReader(System.IO.File.OpenRead(path)))
                {
                    byte[] head = r.ReadBytes(24);
                    // PNG: width and height are big-endian at bytes 16..23
                    texture.width = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
                    texture.height = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
                }
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public class AudioClip : Object { public float length = 0.5f; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        float endTime = -1;
        public bool isPlaying => clip != null && Time.time < endTime;
        public void Play()
        {
            endTime = Time.time + (clip == null ? 0 : clip.length);
            if (!mute) Host.heard.Add(gameObject.name);
        }
        public void Stop() => endTime = -1;
    }

    public class AnimationState { public float speed = 1; }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;
        public bool isPlaying => playing != null;
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool Play(string name)
        {
            playing = name;
            Host.heard.Add(gameObject.name + " " + name);
            return true;
        }
        public void Stop() => playing = null;
        public void Stop(string name) { if (playing == name) playing = null; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play()
        {
            isPlaying = true;
            Host.heard.Add(gameObject.name + " particles");
        }
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Empty body: Unity removes the live particles, but here there are none to remove.
        /// </summary>
        public void Clear() { }
    }
}
