// Stand-in for the Unity engine's static services: Time, Input, Application, Screen,
// QualitySettings, Handheld (the phone), Debug, Resources and Social (the games service's
// sign-in, which always refuses here). Device and service calls print one line of what they did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        private static double scaledTime;

        public static float time => (float)scaledTime;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            scaledTime += deltaTime;
        }

        internal static void Reset()
        {
            scaledTime = 0;
            frameCount = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly bool[] down = new bool[3];
        internal static readonly bool[] held = new bool[3];
        internal static readonly bool[] up = new bool[3];
        private static float lastMouseX;

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static bool anyKeyDown => keys.Count > 0 || down.Any(d => d);

        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>
        /// Only Mouse X moves, at 0.1 per pixel of change since the last EndFrame. Every other axis
        /// reads 0, while Unity gives values for its other configured axes.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? (mousePosition.x - lastMouseX) * 0.1f : 0f;

        internal static void EndFrame()
        {
            touchList.Clear();
            keys.Clear();
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            lastMouseX = mousePosition.x;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
        Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        internal static string dataPathOverride;

        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always LinuxPlayer, whatever machine runs it, so a check for IPhonePlayer or OSXPlayer
        /// never passes; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;

        public static string persistentDataPath
        {
            get
            {
                // Unity chooses a per-game folder itself. Here dataPathOverride comes first, then
                // the PERSISTENT_DATA_PATH variable, then a unity-game folder under local
                // application data, and the folder is created on each read.
                string path = dataPathOverride ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The machine's interface language; Unknown where Unity's list has no such language.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string english = culture.EnglishName;
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    return english.Contains("Traditional") || english.Contains("Taiwan") || english.Contains("Hong Kong") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                string language = english.Split(' ', '(')[0];
                return Enum.TryParse(language, out SystemLanguage found) && found != SystemLanguage.Unknown ? found : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            EngineHost.Broadcast("OnApplicationQuit");
            EngineHost.QuitRequested = true;
        }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen unless set internally; Unity reports the real screen size.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Handheld.Vibrate");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Draws only in the editor's scene view; there is none here.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A ScriptableObject type loads Resources/NAME.json beside the program; other names are
        /// blank placeholder art of that name.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                // A missing file throws here, where Unity's Resources.Load returns null.
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                T asset = (T)JsonSerializer.Deserialize(File.ReadAllText(file), typeof(T), new JsonSerializerOptions { IncludeFields = true });
                asset.name = path;
                return asset;
            }
            if (typeof(T) == typeof(Font))
            {
                return new Font { name = path } as T;
            }
            // Every other type gets a new GameObject, so a type that a GameObject is not, such as
            // AudioClip, comes back null, where Unity loads the asset.
            GameObject art = new GameObject(path, true);
            art.AddComponent<SpriteRenderer>();
            return art as T;
        }

        public static Object Load(string path) => Load<Object>(path);
    }

    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser => user;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social: achievement " + achievementID + " at " + progress + "% not reported, no user signed in");
            callback(false);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: score " + score + " to " + board + " not reported, no user signed in");
            callback(false);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Social: no achievements to show, no user signed in");
        }

        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated => false;

            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("Social: sign-in refused by the games service stand-in");
                callback(false);
            }
        }
    }
}
