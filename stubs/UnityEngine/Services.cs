// Stand-in for Unity's static services (Time, Input, Debug, Application, PlayerPrefs, Resources, scenes, yields, Screen).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static float unscaledTime => realtimeSinceStartup;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance(float frame)
        {
            frameCount++; unscaledDeltaTime = frame; deltaTime = frame * timeScale;
            time += deltaTime; realtimeSinceStartup += frame;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public enum KeyCode { None, Escape, Space, Return, Menu }

    public static class Input
    {
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        // Set by the host: the fingers on the screen.
        public static int touchCount { get; set; }
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
        // Not Unity API: the host presses a key for the next frame.
        public static void PressKey(KeyCode key) => _down.Add(key);
        internal static void EndFrame() => _down.Clear();
        internal static void Reset() { _down.Clear(); touchCount = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Warnings and errors go to the console exactly as Log does in this stub, with no log
        /// type, unlike Unity, which tags each message with its type.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.WriteLine(e);
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, WSAPlayerX64, WSAPlayerARM }
    public enum SystemLanguage { ChineseSimplified, English, French, Japanese, Korean, Portuguese, Spanish, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Platform, language and reachability are fixed values in this stub, unlike Unity, which
        /// reports the device it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        public static int targetFrameRate { get; set; } = -1;
        // The folder named by PERSISTENT_DATA_PATH, else save/ in the current folder.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void Quit() { Debug.Log("Application.Quit"); Host.Quit = true; }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    // Keys kept in a file in persistentDataPath, so they last across starts.
    public static class PlayerPrefs
    {
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Load() => System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();
        static void Set(string key, string value) { var d = Load(); d[key] = value; System.IO.File.WriteAllLines(File, d.Select(p => p.Key + "=" + p.Value)); }
        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") => Load().TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteKey(string key) { var d = Load(); d.Remove(key); System.IO.File.WriteAllLines(File, d.Select(p => p.Key + "=" + p.Value)); }
        /// <summary>
        /// Empty in this stub, since every Set already rewrites the file, unlike Unity, which
        /// writes pending changes to disk on Save.
        /// </summary>
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // A TextAsset with the text of Resources/<path>.* beside the program.
        public static Object Load(string path, Type type)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(System.IO.File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        /// <summary>
        /// The type argument is ignored in this stub: any matching file comes back as a TextAsset,
        /// so as T gives null for other types, unlike Unity, which loads an asset of the asked
        /// type.
        /// </summary>
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float _seconds; public WaitForSeconds(float seconds) { _seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal readonly float _seconds; public WaitForSecondsRealtime(float time) { _seconds = time; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 in this stub, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys the current scene's objects and builds the named one at the end of this frame.
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadLater(sceneName);
        public static void LoadScene(string sceneName) => Host.LoadLater(sceneName);
    }
}

namespace UnityEngine.UI { internal static class Namespace { } }
