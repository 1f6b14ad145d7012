// Stand-in for Unity's engine services (not Unity): time, application, screen, prefs, resources, input,
// audio, animation, physics and the Android device calls, each logging what a player would see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel;
        // Like Unity's, the new scene comes at the end of the frame.
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        /// <summary>
        /// An unknown name gives -1, which the host reads as no level pending, so nothing loads and
        /// nothing is logged; Unity reports an error for a scene it cannot find.
        /// </summary>
        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Host.SceneNames, name));
        public static void Quit() { Host.HasQuit = true; Host.Log("application quit"); }
        public static void OpenURL(string url) => Host.Log("open URL: " + url);
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
        public static bool lockCursor;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>Kept in memory; with a file named by the host, Save writes them there and the host's start reads them back.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void Save()
        {
            // Unity writes its prefs to disk; here nothing is written when the host names no file.
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }
    }

    public static class Resources
    {
        // Missing art: a blank placeholder named after the resource.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // This never returns null: Unity's Resources.Load gives null when no asset is at the
            // path, while this builds a blank object of the asked type named after the path.
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
        public static int touchCount => Host.touches.Count;
        public static Touch GetTouch(int index) => Host.touches[index];
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + (float)Host.random.NextDouble() * (max - min);
        public static int Range(int min, int max) => Host.random.Next(min, max);
    }

    public enum AndroidActivityIndicatorStyle { Large }
    public static class Handheld
    {
        /// <summary>
        /// The style is ignored here; on Unity it sets the look of the loading indicator.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() => Host.Log("loading indicator shown");
    }

    /// <summary>Plain stand-in for the Android bridge: it records the calls and logs what is started.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            // No Java field is read: a string field gives the class and field names joined by a
            // dot, and any other type gives a new bridge object named the same way.
            if (typeof(T) == typeof(string)) return (T)(object)(className + "." + fieldName);
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            // No Java method runs: the call is only recorded for ToString, and the result is this
            // object when T allows it, else the default of T.
            return this is T self ? self : default(T);
        }
        public void Call(string methodName, params object[] args) => Host.Log("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        public override string ToString() => className + (calls.Count > 0 ? " [" + string.Join(", ", calls) + "]" : "");
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;

        bool Audible => enabled && gameObject.activeInHierarchy && !AudioListener.pause && AudioListener.volume > 0;
        public void Play()
        {
            playing = true;
            if (Audible) Host.Log("sound: " + (clip ? clip.name : "(none)") + (loop ? " (looping)" : ""));
        }
        public void Stop()
        {
            if (playing) Host.Log("sound stopped: " + (clip ? clip.name : "(none)"));
            playing = false;
        }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (Audible) Host.Log("sound: " + (clip ? clip.name : "(none)"));
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            Host.Log($"animation: {gameObject.name} {name}={value}");
        }
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>Stand-in shape: a sphere of this radius around the object.</summary>
        public float radius = 1;
    }

    public class Rigidbody : Component
    {
        public bool useGravity;
        public float drag;
        public Vector3 velocity;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            var dir = direction.normalized;
            foreach (var c in Host.Live().Select(go => go.GetComponent<Collider>()).Where(c => c != null && c.enabled && !c.isTrigger))
            {
                var toCenter = c.transform.position - origin;
                float along = Vector3.Dot(toCenter, dir);
                float miss = (toCenter - dir * along).magnitude;
                if (along < 0 || miss > c.radius) continue;
                float distance = along - Mathf.Sqrt(c.radius * c.radius - miss * miss);
                if (distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }
}
