// Stand-in for the Unity engine: application, saved settings, input, time, screen, log, OnGUI,
// audio and looks. Audio and looks only record what they were told, and a sound or an effect
// that starts prints a line; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel;
        // Scene loads take effect at the end of the frame, async ones at the end of the next.
        public static void LoadLevel(int index) { Host.RequestLoad(index); }
        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        public static void LoadLevelAsync(int index) { Host.RequestLoad(index, 1); }
        public static void LoadLevelAsync(string name) { Host.RequestLoad(name, 1); }
        public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
        public static void Quit() { Host.quit = true; }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    // Set by the host for each frame.
    public static class Input
    {
        internal static bool mouseDown;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        internal static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle label = new GUIStyle { name = "label" };
    }

    // Records each control drawn; Button is true in the frame in which the host's click falls
    // inside its rect after GUI.matrix.
    public static class GUI
    {
        static GUISkin current;
        static readonly GUISkin defaultSkin = new GUISkin();
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }

        static Rect Draw(string kind, Rect rect, string text, GUIStyle style)
        {
            Vector3 a = matrix.MultiplyPoint(new Vector3(rect.x, rect.y, 0f));
            Vector3 b = matrix.MultiplyPoint(new Vector3(rect.x + rect.width, rect.y + rect.height, 0f));
            Rect onScreen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
            Host.drawn.Add(new Host.Control { kind = kind, rect = onScreen, text = text, style = style == null ? null : style.name });
            return onScreen;
        }

        public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect onScreen = Draw("Button", position, text, style);
            return Host.click.HasValue && onScreen.Contains(Host.click.Value);
        }
        public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, style); }
        public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text, style); }
        public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, image == null ? null : image.name, null); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, isPlaying;
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound {0} volume {1:0.##}", clip != null ? clip.name : name, volume);
        }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound {0} volume {1:0.##}", clip, volume * volumeScale); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("effect " + name);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
