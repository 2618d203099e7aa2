// Stand-in for part of the Unity engine: UnityEngine.Application (a desktop player that is playing,
// not the editor) and RuntimePlatform.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        PS3 = 9,
        XBOX360 = 10,
        Android = 11,
        NaCl = 12,
        LinuxPlayer = 13,
        FlashPlayer = 15,
    }

    public static class Application
    {
        public const string DataPathVariable = "PROGRAM_DATA_PATH";

        static bool s_quitCancelled;

        // The player's data folder: $PROGRAM_DATA_PATH, else <temp>/program-data; made on first use.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "program-data");
                path = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static bool isMobilePlatform { get { return false; } }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; } = true;

        public static string unityVersion { get { return "3.5.7f6"; } }

        // Set once Quit has gone through (not cancelled); the player stops its loop on it.
        public static bool QuitRequested { get; private set; }

        // Raised when a quit goes through.
        public static event Action quitting;

        // No browser here: the address is written to the log.
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        // As Unity: every behaviour of the scene gets OnApplicationQuit; CancelQuit from there stops it.
        public static void Quit()
        {
            s_quitCancelled = false;
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components.ToArray())
                        if (c is MonoBehaviour mb && !mb.m_destroyed && mb.enabled) EngineLoop.CallMethod(mb, "OnApplicationQuit", null);
            if (s_quitCancelled) { s_quitCancelled = false; return; }
            QuitRequested = true;
            Action handler = quitting;
            if (handler != null) handler();
        }

        public static void CancelQuit()
        {
            s_quitCancelled = true;
            QuitRequested = false;
        }
    }
}
