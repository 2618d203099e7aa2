// Stand-in for part of the Unity engine: UnityEngine.Input with no touches and no keys held; the
// mouse's left button and position are the player's touches on the scene (Press: down on the
// next frame, let go on the one after), Touch and its enums.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public enum IMECompositionMode
    {
        Auto = 0,
        On = 1,
        Off = 2,
    }

    public struct Touch
    {
        int m_fingerId;
        Vector2 m_position;
        Vector2 m_deltaPosition;
        float m_deltaTime;
        int m_tapCount;
        TouchPhase m_phase;

        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, float deltaTime, int tapCount, TouchPhase phase)
        {
            m_fingerId = fingerId;
            m_position = position;
            m_deltaPosition = deltaPosition;
            m_deltaTime = deltaTime;
            m_tapCount = tapCount;
            m_phase = phase;
        }

        public int fingerId { get { return m_fingerId; } }
        public Vector2 position { get { return m_position; } }
        public Vector2 deltaPosition { get { return m_deltaPosition; } }
        public float deltaTime { get { return m_deltaTime; } }
        public int tapCount { get { return m_tapCount; } }
        public TouchPhase phase { get { return m_phase; } }
    }

    public static class Input
    {
        static readonly Touch[] s_noTouches = new Touch[0];

        /// <summary>
        /// There are never any touches here, so touchCount is always 0 and touches is always empty,
        /// while Unity reports the touches of the device.
        /// </summary>
        public static int touchCount { get { return 0; } }

        public static Touch[] touches { get { return s_noTouches; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

        public static bool multiTouchEnabled { get; set; } = true;

        static Vector3 s_mousePosition;
        static int s_downFrame = -1;

        // The player presses the left button at a screen point on the next frame and lets it go
        // on the frame after.
        public static void Press(Vector2 screenPoint)
        {
            s_mousePosition = new Vector3(screenPoint.x, screenPoint.y, 0f);
            s_downFrame = EngineLoop.FrameCount + 1;
        }

        internal static void Reset()
        {
            s_mousePosition = Vector3.zero;
            s_downFrame = -1;
        }

        public static Vector3 mousePosition { get { return s_mousePosition; } }

        /// <summary>
        /// Only the left button (0) is seen here, and only on the frame that Press chose. Unity
        /// reads the real mouse for every button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineLoop.FrameCount == s_downFrame; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_downFrame >= 0 && EngineLoop.FrameCount == s_downFrame + 1; }

        /// <summary>
        /// No keyboard, buttons or axes exist here: every key and button query gives false, GetAxis
        /// gives 0 and inputString is empty. Unity reads the devices and the input settings.
        /// </summary>
        public static bool anyKey { get { return false; } }

        public static bool anyKeyDown { get { return false; } }

        public static bool GetKey(string name) { return false; }

        public static bool GetKeyDown(string name) { return false; }

        public static bool GetKeyUp(string name) { return false; }

        public static bool GetButton(string name) { return false; }

        public static bool GetButtonDown(string name) { return false; }

        public static bool GetButtonUp(string name) { return false; }

        public static float GetAxis(string name) { return 0f; }

        public static string inputString { get { return string.Empty; } }

        public static IMECompositionMode imeCompositionMode { get; set; } = IMECompositionMode.Auto;

        public static string compositionString { get { return string.Empty; } }

        public static Vector2 compositionCursorPos { get; set; }
    }
}
