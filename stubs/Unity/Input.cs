// Stand-in for UnityEngine.Input: the keys and left clicks that the Player hands on (down on one
// frame, up on the next) and the mouse position; no touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Tab = 9, Escape = 27, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, LeftAlt = 308, Mouse0 = 323, Mouse1, Mouse2,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // Mouse button 0 is KeyCode.Mouse0. What is pressed goes down on the next frame and up on
        // the one after.
        static HashSet<KeyCode> g_Pressed = new HashSet<KeyCode>(), g_Down = new HashSet<KeyCode>(), g_Up = new HashSet<KeyCode>();

        /// <summary>
        /// A key press (the Player's `key`).
        /// </summary>
        public static void Press(KeyCode key) { g_Pressed.Add(key); }

        /// <summary>
        /// A left click at a screen point (the Player's `click`).
        /// </summary>
        public static void Click(Vector3 position)
        {
            mousePosition = position;
            Press(KeyCode.Mouse0);
        }

        internal static void NextFrame()
        {
            g_Up = g_Down;
            g_Down = g_Pressed;
            g_Pressed = new HashSet<KeyCode>();
        }

        public static bool GetKey(KeyCode key) { return g_Down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return g_Down.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)System.Enum.Parse(typeof(KeyCode), name, true)); }
        public static bool GetKeyUp(KeyCode key) { return g_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; private set; }
        public static bool mousePresent { get { return false; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static bool multiTouchEnabled { get; set; }
        public static bool simulateMouseWithTouches { get; set; }
        public static bool touchSupported { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
    }
}
