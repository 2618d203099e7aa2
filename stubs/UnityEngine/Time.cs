// Stand-in for UnityEngine.Time and UnityEngine.Debug: frame time kept by the stand-in's loop,
// log lines written to standard output.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float s_time;
        static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>
        /// Sums the unscaled steps, so unlike Unity's Time.time it ignores timeScale.
        /// </summary>
        public static float time { get { return s_time; } }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return EngineLoop.FrameCount; } }
        /// <summary>
        /// This is the loop's summed time, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_time; } }
        public static float timeSinceLevelLoad { get { return s_time; } }
        /// <summary>
        /// The setter drops the value, whereas Unity stores it.
        /// </summary>
        public static float fixedDeltaTime { get { return EngineLoop.FrameTime; } set { } }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            s_time += dt;
        }

        internal static void ResetClock() { s_time = 0f; deltaTime = 0f; }
    }

    public static partial class Debug
    {
        public static readonly object Sync = new object();

        public static void Log(object message) { Write("", message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        public static void LogException(Exception e) { Write("Exception: ", e); }

        static void Write(string prefix, object message)
        {
            lock (Sync) Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
        public static bool isDebugBuild { get { return true; } }
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }
}
