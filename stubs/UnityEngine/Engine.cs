// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, saved prefs,
// camera, plain 2D physics, and in place of the renderer and the sound a printed line for each
// change that a player would see or hear.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Host.time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity gives the real size of the window or screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input as the host sets it (see Host).</summary>
    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool button, buttonDown, buttonUp;
        internal static Touch? finger;

        public static Vector3 mousePosition;
        /// <summary>
        /// At most one finger here, the one Host.Touch sets; Unity lists every finger on the
        /// screen.
        /// </summary>
        public static Touch[] touches => finger is Touch t ? new[] { t } : new Touch[0];
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButton(int button) => button == 0 && Input.button;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
    }

    public enum DeviceType { Handheld, Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType = DeviceType.Desktop;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal string scene;
    }

    public static class Application
    {
        public static bool isEditor => false;
        public static void LoadLevel(string name) => Host.sceneToLoad = name;
        public static AsyncOperation LoadLevelAsync(string name) => Host.loading = new AsyncOperation { scene = name };
        public static void OpenURL(string url) => Host.Print($"URL {url}");

        public static void Quit()
        {
            Host.Print($"Quit");
            Host.quit = true;
        }
    }

    /// <summary>Saved as key=value lines in a file in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) =>
            Read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Orthographic, 11 units from the centre to the top of the screen.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Unlike Unity, this ignores the camera's own projection settings and uses 11 / 360
            // units a pixel, so the screen corner (1280, 720) maps to the camera's x + 19.56, y +
            // 11.
            float unitsPerPixel = 11f / (Screen.height / 2);
            var p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2) * unitsPerPixel,
                               p.y + (position.y - Screen.height / 2) * unitsPerPixel, p.z + position.z);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Host.Print($"{gameObject.name} trigger {name}");
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            PlayOneShot(clip);
        }

        /// <summary>
        /// Prints instead of playing; isPlaying stays true after Play, whereas Unity clears it when
        /// the clip ends.
        /// </summary>
        public void PlayOneShot(AudioClip clip) =>
            Host.Print($"{gameObject.name} play {clip?.name} pitch {pitch:0.00} volume {volume:0.00}");
    }

    /// <summary>Moves its object by velocity and angularVelocity each fixed step; no gravity, no bounce.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float rotation => transform.eulerAngles.z;
        public void MoveRotation(float angle) => transform.rotation = Quaternion.Euler(0, 0, angle);
        /// <summary>
        /// Treats mass as 1, where Unity divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    /// <summary>An axis-aligned box around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D o)
        {
            Vector2 a = transform.position, b = o.transform.position;
            return System.Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    /// <summary>Draws nothing: the renderer is not rebuilt.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }
}
