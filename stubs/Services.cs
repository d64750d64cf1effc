// Stand-in of the Unity engine's services and components (not Unity): time, input, screen, saved
// settings, sound, 2D bodies and joints, colliders and the raycast, the orthographic camera, animation
// events, particles, scenes, analytics and Android's JNI; only the members that the game's scripts,
// RuntimeRope, _ads_manager and the start call. What would reach the user or a server is one line of
// output. See README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode { None, Escape }

    /// <summary>Mouse only: the host presses for one frame.</summary>
    public static class Input
    {
        static bool pressed;
        static KeyCode released;

        public static Vector3 mousePosition;
        /// <summary>
        /// Always 0 and never reads a device, unlike Unity, which counts the touches on the screen,
        /// so the game's touch branch never runs here.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("no touch on this machine");
        /// <summary>
        /// Only the left button can read as down, and only in the frame after Press; Unity reports
        /// any mouse button that went down that frame.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetKeyUp(KeyCode key) => released == key;

        public static void Press(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            pressed = true;
        }

        public static void Release(KeyCode key) => released = key;

        internal static void Clear()
        {
            pressed = false;
            released = KeyCode.None;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    /// <summary>Saved settings in one plain text file, a "key=value" line each, written at each Set.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1), CultureInfo.InvariantCulture);
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Rewrites the whole file at once, unlike Unity, which keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, unlike Unity, which opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Say("url: " + url);

        public static void Quit()
        {
            Engine.Say("quit");
            Engine.quit = true;
        }
    }

    public sealed class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            if (!mute) Engine.Say("music: " + clip.name);
        }

        public void PlayOneShot(AudioClip sound, float volumeScale)
        {
            if (!mute) Engine.Say("sound: " + sound.name + " " + volumeScale.ToString(CultureInfo.InvariantCulture));
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    /// <summary>Its settings only: there is no physics simulation.</summary>
    public sealed class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
        public float gravityScale = 1;
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    public sealed class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public JointAngleLimits2D limits;
        public bool useLimits;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public sealed class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class Collider : Behaviour { }

    /// <summary>A 3D box around the object's position: center and size, no rotation.</summary>
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active, enabled box that a ray along +z from the origin meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            // Ignores ray.direction and every collider but an enabled BoxCollider, unlike Unity,
            // which casts along the given direction against any 3D collider.
            foreach (BoxCollider box in Engine.ActiveObjects().SelectMany(g => g.components).OfType<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 c = box.transform.position + box.center;
                float front = c.z - box.size.z / 2;
                bool inside = Math.Abs(ray.origin.x - c.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - c.y) <= box.size.y / 2;
                if (inside && front >= ray.origin.z && front - ray.origin.z < nearest)
                {
                    nearest = front - ray.origin.z;
                    hit = new RaycastHit { collider = box };
                }
            }
            return hit.collider != null;
        }
    }

    /// <summary>Orthographic, looking along +z; orthographicSize is half the height in world units.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    /// <summary>Plays its clip's events: from the start each time it is enabled, each once at its time.</summary>
    public sealed class Animator : Behaviour
    {
        public readonly List<(float time, string method)> events = new List<(float, string)>();
        float clipTime;
        int next;

        internal override void EngineEnable()
        {
            clipTime = 0;
            next = 0;
        }

        internal override void EngineTick()
        {
            clipTime += Time.deltaTime;
            while (next < events.Count && events[next].time <= clipTime && isActiveAndEnabled)
                Engine.SendToObject(gameObject, events[next++].method);
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Renderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>A Java object: named fields and methods.</summary>
    public class AndroidJavaObject
    {
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        internal readonly Dictionary<string, Func<object[], object>> methods = new Dictionary<string, Func<object[], object>>();

        public T Get<T>(string fieldName) => (T)fields[fieldName];
        public T GetStatic<T>(string fieldName) => (T)fields[fieldName];
        public T Call<T>(string methodName, params object[] args) => (T)methods[methodName](args);
    }

    /// <summary>Only the player's class: its current activity knows its package and the version code the host sets.</summary>
    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public static int versionCode = 1;
        public static string packageName = "com.example.player";

        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer")
                throw new ArgumentException("no Java class " + className + " on this machine");
            var info = new AndroidJavaObject();
            info.fields["versionCode"] = versionCode;
            var packageManager = new AndroidJavaObject();
            packageManager.methods["getPackageInfo"] = args => (string)args[0] == packageName ? info : throw new ArgumentException("no package " + args[0]);
            var activity = new AndroidJavaObject();
            activity.methods["getPackageManager"] = args => packageManager;
            activity.methods["getPackageName"] = args => packageName;
            fields["currentActivity"] = activity;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Returns nothing and only prints the event, unlike Unity's, which returns an
        /// AnalyticsResult and queues the event for the analytics service.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Engine.Say("analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))) + "}");
    }
}

namespace UnityEngine.Analytics.Experimental
{
    public static class AnalyticsEvent
    {
        public static void GameStart() => Engine.Say("analytics: game_start");
    }
}
