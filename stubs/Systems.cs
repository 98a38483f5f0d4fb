// Stand-in for the Unity engine (not the engine): time, input, screen, application, camera, sprites,
// audio, colliders and saved settings, with only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Fixed at the start of each frame: 1/60 s times the timeScale then.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>What the host says is held or pressed. Fire1 is the left mouse button, Fire2 the right one.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool leftHeld, rightHeld;
        static Vector2[] touches = new Vector2[0];
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only button 0 can read as held: SetFire2 sets rightHeld, yet GetMouseButton(1) stays
        /// false in this stub, whereas Unity reports a held right button as true.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && leftHeld;
        /// <summary>
        /// Names other than Fire1 and Fire2 give false in this stub, where Unity throws an
        /// ArgumentException for a button that is not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) => name == "Fire1" ? leftHeld : name == "Fire2" && rightHeld;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => new Touch { position = touches[index] };

        /// <summary>The key is down in the next frame only.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            leftHeld = held;
        }
        public static void SetFire2(bool held) => rightHeld = held;
        public static void SetTouches(params Vector2[] positions) => touches = positions;
        public static void Release()
        {
            pressed.Clear();
            down.Clear();
            leftHeld = rightHeld = false;
            touches = new Vector2[0];
        }
        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }
        internal static void EndFrame() => down.Clear();
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; private set; }
        public static int sleepTimeout;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer, whatever machine runs it, unlike Unity, which reports the platform
        /// the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    /// <summary>Orthographic, looking down z; the aspect follows the screen.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays nothing: it keeps its clip's state and records each one-shot for the host.</summary>
    public class AudioSource : Component
    {
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public string state = "stopped";

        public void Play() => state = "playing";
        public void Stop() => state = "stopped";
        public void Pause() { if (state == "playing") state = "paused"; }
        public void UnPause() { if (state == "paused") state = "playing"; }
        public void PlayOneShot(AudioClip clip) => played.Add(clip?.name);
    }

    /// <summary>A box of size × the object's scale, centred on the object.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Kept in a plain key=value file, so saved values carry from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
            Environment.SpecialFolderOption.DoNotVerify), "shooter", "playerprefs.txt");
        static Dictionary<string, string> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }
        public static IReadOnlyDictionary<string, string> All => Values;
        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, out var n) ? n : defaultValue;
        /// <summary>
        /// Each SetInt rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit writes them.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, Values.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));
        }
    }
}
