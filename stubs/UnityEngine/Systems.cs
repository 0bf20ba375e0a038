// Stand-in for Unity's engine services: Time, Input, Screen, Camera, Application, PlayerPrefs
// (kept in a file), Resources (from the Resources/ folder beside the build), Debug (the console),
// AudioListener, Social (a sign-in stand-in that keeps what is reported) and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static bool held;
        private static bool pressed;
        private static List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Count; } }

        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always give false here, unlike Unity, which
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>For the host: mouse button 0 held (or not) at a screen position.</summary>
        public static void SetMouse(bool down, Vector2 position)
        {
            pressed = down && !held;
            held = down;
            mousePosition = position;
        }

        /// <summary>For the host: finger id down at a position (Began), or moved there.</summary>
        public static void SetTouch(int fingerId, Vector2 position)
        {
            int i = touches.FindIndex(t => t.fingerId == fingerId);
            Touch touch = new Touch { fingerId = fingerId, position = position, phase = i < 0 ? TouchPhase.Began : TouchPhase.Moved };
            if (i < 0) touches.Add(touch); else touches[i] = touch;
        }

        /// <summary>For the host: finger id lifted (Ended for one frame).</summary>
        public static void LiftTouch(int fingerId)
        {
            int i = touches.FindIndex(t => t.fingerId == fingerId);
            if (i >= 0) touches[i] = new Touch { fingerId = fingerId, position = touches[i].position, phase = TouchPhase.Ended };
        }

        internal static void NextFrame()
        {
            pressed = false;
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touches.Count; i++)
            {
                touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
            }
        }

        internal static void Clear()
        {
            held = pressed = false;
            touches.Clear();
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;

        private static bool Landscape
        {
            get { return orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight; }
        }

        /// <summary>
        /// The size is fixed at 480 by 854 pixels, swapped in landscape, whereas Unity reports the
        /// real window or device resolution.
        /// </summary>
        public static int width { get { return Landscape ? 854 : 480; } }
        public static int height { get { return Landscape ? 480 : 854; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 4.27f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.Objects)
                {
                    // A camera tagged MainCamera is returned even when the Camera itself is
                    // disabled, whereas Unity's Camera.main skips disabled cameras.
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera is always treated as orthographic and unrotated, and the input z is
            // simply added to the camera's z, unlike Unity, which applies the camera's full
            // projection and transform. Example: with size 4.27 in portrait, the height is 854
            // pixels, so one pixel is 0.01 units and the screen centre (240, 427) maps to the
            // camera position.
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }
    }

    public enum RuntimePlatform { LinuxEditor, Android, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// These are fixed values: the stub always claims to run in the Linux editor and never on a
        /// mobile device, whatever it runs on.
        /// </summary>
        public static bool isEditor { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }

        /// <summary>A folder of its own; the PERSISTENT_DATA_PATH environment variable overrides it.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "football-air-hockey");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            // The URL is only logged, whereas Unity opens it in the browser or another handler.
            Debug.Log("open URL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, int>();
                    if (File.Exists(loadedFrom))
                    {
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int eq = line.LastIndexOf('=');
                            int v;
                            if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) values[line.Substring(0, eq)] = v;
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            // Only ints are stored, and values reach the file only when Save is called, whereas
            // Unity also writes PlayerPrefs on quit and supports floats and strings.
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            Object loaded;
            if (cache.TryGetValue(path, out loaded)) return loaded;
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string stem = Path.GetFileName(path);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (Path.GetFileNameWithoutExtension(file) == stem && (loaded = FromFile(file)) != null) break;
                }
            }
            if (loaded != null) cache[path] = loaded;
            return loaded;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f))) as T)
                .Where(o => o != null).ToArray();
        }

        private static Object FromFile(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            // Only these four extensions give an asset and every other file gives null, whereas
            // Unity also loads .txt, .json and other text files as TextAsset.
            switch (Path.GetExtension(file))
            {
                case ".xml": return new TextAsset { name = name, text = File.ReadAllText(file) };
                // The sprite and material carry only a name and none of the file's content, unlike
                // Unity, which loads the image and material data.
                case ".png": return new Sprite { name = name };
                case ".mat": return new Material { name = name };
                case ".prefab": return World.CreateTemplate(name);
                default: return null;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// The platform's sign-in, achievements and leaderboards: the local user signs in at once;
    /// reported progress and scores are kept and logged, and the show-UI calls log them.
    /// </summary>
    public static class Social
    {
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Achievements[achievementID] = progress;
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "social: achievement {0} at {1}%", achievementID, progress));
            if (callback != null) callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            Debug.Log(string.Format("social: score {0} on {1}", score, board));
            if (callback != null) callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("social: achievements [" + string.Join(", ", Achievements.Select(a => a.Key + " " + a.Value + "%")) + "]");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("social: leaderboards [" + string.Join(", ", Scores.Select(s => s.Key + " " + s.Value)) + "]");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("social: signed in");
            callback(true);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string active = "";

        /// <summary>Raised after the old scene is destroyed, before the new one is built.</summary>
        internal static event Action Unloaded;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName)
        {
            Action build;
            if (!World.Scenes.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            active = sceneName;
            World.Load(() =>
            {
                if (Unloaded != null) Unloaded();
                build();
            });
        }
    }
}
