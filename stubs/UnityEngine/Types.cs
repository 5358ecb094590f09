// Stand-in for the rest of UnityEngine that the game calls: math types, Time, Screen, Input, Debug,
// Application, PlayerPrefs (kept in a file), Resources (text files beside the program), Random,
// audio, sprites, WWW (a real HTTP GET), GUI buttons pressed by the host, and the Android activity
// (each call printed; its answers come from the host as UnitySendMessage would bring them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        /// <summary>
        /// Components are compared exactly, while Unity's Color equality allows a small tolerance.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class RectOffset
    {
        public int left, right, top;
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public class HideInInspector : Attribute { }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size is used here, while Unity reports the real screen.
        /// </summary>
        public static int width = 1080, height = 1920, sleepTimeout;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Debug
    {
        /// <summary>
        /// This is always true here unless the host changes it, while in Unity it is false in a
        /// release player.
        /// </summary>
        public static bool isDebugBuild = true;
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// The language is fixed unless the host sets it, while Unity reads the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    /// <summary>
    /// Kept in a file (filePath, set by the host), read at first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> data;

        public static string filePath { get { return file; } set { file = value; data = null; } }

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                {
                    data = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return data;
            }
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        /// <summary>
        /// A number saved with SetString is read back as an int here, while Unity keeps ints and
        /// strings apart and returns 0 in that case.
        /// </summary>
        public static int GetInt(string key) { return Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
        public static string GetString(string key) { return Data.TryGetValue(key, out string v) ? v : ""; }
        public static void SetInt(string key, int value) { Data[key] = value.ToString(); }
        public static void SetString(string key, string value) { Data[key] = value; }
        public static void DeleteKey(string key) { Data.Remove(key); }
        public static void Save() { File.WriteAllLines(file, Data.Select(p => p.Key + "\t" + p.Value)); }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // Resources/<path>.txt beside the program, else null.
        public static Object Load(string path)
        {
            // Only text assets are found, while Unity loads any asset type from Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[audio] " + clip?.name + " " + volume); }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored, and the sprite keeps only its texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Canvas : Component { }

    public class Camera : Component { }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Camera, pivot, rotation and scale are ignored, and the point is only offset by the
            // rect's position.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    /// <summary>
    /// A real HTTP GET, done when it is made; a yield on it waits a frame.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(5) };
        byte[] bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public string error { get; }

        public WWW(string url)
        {
            try
            {
                if (Application.internetReachability == NetworkReachability.NotReachable) throw new HttpRequestException("Cannot resolve destination host");
                // The request blocks this constructor for up to the five-second timeout, while
                // Unity's WWW downloads in the background and reports progress through isDone.
                HttpResponseMessage response = client.GetAsync(url).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public void Dispose() { bytes = new byte[0]; }

        // Sized from the PNG header (width and height at bytes 16 and 20).
        public Texture2D texture
        {
            get
            {
                // Pixels are never decoded, so the texture carries only a size.
                if (bytes.Length < 24 || bytes[1] != 'P') return new Texture2D(8, 8);
                Func<int, int> at = i => bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3];
                return new Texture2D(at(16), at(20));
            }
        }
    }

    public static class GUI
    {
        public static string pressed;                           // the host's press, for the next frame
        public static List<string> drawn = new List<string>();  // the labels of the last frame

        public static bool Button(Rect position, string text)
        {
            // The rect is ignored, and a button reports a click when its label equals GUI.pressed,
            // which the host sets.
            drawn.Add(text);
            return text == pressed;
        }
    }

    /// <summary>
    /// The current activity (UnityPlayer.currentActivity) with its ad SDK and dialogs: each call is
    /// printed; it answers nothing by itself.
    /// </summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[android] " + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        /// <summary>
        /// The class and field names are ignored, and every call returns a new object that only
        /// prints.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)(object)new AndroidJavaObject(); }
    }
}
