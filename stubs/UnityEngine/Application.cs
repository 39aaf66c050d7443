// Stand-in for the Unity engine's Application, Screen, Time and SceneManager: own code, written from
// the calls that src/ makes.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public static class Application
    {
        internal static bool quitRequested;

        // WindowsPlayer unless UNITY_PLATFORM names another, so each platform's branch can be run.
        public static RuntimePlatform platform
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                return p != null && Enum.TryParse(p, out RuntimePlatform r) ? r : RuntimePlatform.WindowsPlayer;
            }
        }

        public static bool isEditor { get { return false; } }

        // UNITY_PERSISTENT_DATA_PATH, else a folder under the user's home.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity-standin");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class Time
    {
        internal static float scale = 1f;

        public static float deltaTime { get { return 0.02f * scale; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = value; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame; a name with no builder throws.
        public static void LoadScene(string sceneName) { World.RequestLoad(sceneName); }
    }
}

namespace UnityEngine.EventSystems
{
    // src/ imports this namespace and calls nothing in it.
    internal static class Imported { }
}
