// Plain stand-in for the Unity engine: time, input, application, player prefs, logging, coroutine
// waits and audio. Sounds, opened links and quitting are printed to the log.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        private static float frameDelta;

        public static float timeScale = 1f;
        /// <summary>
        /// Read-only and fixed at 0.02 here; Unity's fixedDeltaTime also starts at 0.02 but can be
        /// set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }

        public static float deltaTime
        {
            get { return Engine.inFixedStep ? fixedDeltaTime : frameDelta; }
            internal set { frameDelta = value; }
        }
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static bool simulateMouseWithTouches = true;

        public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Engine.Keys.Contains(key) && !Engine.lastKeys.Contains(key); }

        // The screen's origin is at the bottom left, the GUI's at the top left.
        public static Touch[] touches
        {
            get
            {
                if (Engine.Touch == null) return new Touch[0];
                return new[] { new Touch { position = new Vector2(Engine.Touch.Value.x, Screen.height - Engine.Touch.Value.y) } };
            }
        }

        public static bool GetMouseButton(int button) { return button == 0 && simulateMouseWithTouches && Engine.Touch != null; }

        public static Vector3 mousePosition
        {
            get { return GetMouseButton(0) ? (Vector3)touches[0].position : Vector3.zero; }
        }

        public static Vector3 acceleration { get { return new Vector3(Engine.Tilt, 0f, -1f); } }
    }

    public enum RuntimePlatform { Android, LinuxEditor }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Engine.Editor ? RuntimePlatform.LinuxEditor : RuntimePlatform.Android; } }
        public static bool isEditor { get { return Engine.Editor; } }
        public static bool isWebPlayer { get { return false; } }
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }

        public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }

        public static void Quit()
        {
            Debug.Log("Quit");
            Engine.QuitRequested = true;
        }
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress;
    }

    // Kept in memory; Save writes the file that the host names, which it reads at start.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        internal static string path;

        public static void UseFile(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int split = line.LastIndexOf('=');
                if (split > 0 && int.TryParse(line.Substring(split + 1), out int value)) values[line.Substring(0, split)] = value;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log.Add("Error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1280 by 720 here, where Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Draws nothing here; Unity draws the cube in the Scene view when called from
        /// OnDrawGizmos.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    // A blank placeholder with a name.
    public class AudioClip : Object { }

    public enum AudioRolloffMode { Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, playOnAwake = true;
        public AudioRolloffMode rolloffMode;

        public void Play()
        {
            if (clip != null) Debug.Log("Sound: " + clip.name + (loop ? " (loop)" : "") + " at volume " + volume.ToString("0.##"));
        }

        public void PlayOneShot(AudioClip shot)
        {
            if (shot != null) Debug.Log("Sound: " + shot.name + " at volume " + volume.ToString("0.##"));
        }
    }
}
