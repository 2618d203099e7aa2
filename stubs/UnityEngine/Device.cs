// Stand-in for part of the Unity engine: UnityEngine.Screen (a fixed 1280x720 screen) and
// UnityEngine.SystemInfo (a device id kept under Application.persistentDataPath).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3,
    }

    public static class Screen
    {
        public const int FixedWidth = 1280;
        public const int FixedHeight = 720;

        public static int width { get { return FixedWidth; } }
        public static int height { get { return FixedHeight; } }
        public static float dpi { get { return 96f; } }
        /// <summary>
        /// Setting fullScreen is ignored and it always reads false, whereas in Unity it switches
        /// the display mode.
        /// </summary>
        public static bool fullScreen { get { return false; } set { } }
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// The arguments are ignored, so width and height stay 1280x720; in Unity this call changes
        /// the resolution.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SystemInfo
    {
        const string IdFile = "device-id.txt";
        static readonly object s_lock = new object();

        // A 40-digit hex id (as Unity gives on desktop), made once per data folder and kept in
        // <persistentDataPath>/device-id.txt, so one data folder is one device.
        public static string deviceUniqueIdentifier
        {
            get
            {
                lock (s_lock)
                {
                    string path = Path.Combine(Application.persistentDataPath, IdFile);
                    if (File.Exists(path))
                    {
                        string id = File.ReadAllText(path).Trim();
                        if (id.Length > 0) return id;
                    }
                    byte[] seed = Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Guid.NewGuid().ToString("N"));
                    string made = Convert.ToHexString(SHA1.HashData(seed)).ToLowerInvariant();
                    File.WriteAllText(path, made);
                    return made;
                }
            }
        }

        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        /// <summary>
        /// The memory sizes and graphics name are fixed values, not read from the hardware as Unity
        /// does.
        /// </summary>
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static bool supportsRenderTextures { get { return true; } }

        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }
}
