// Stand-in for the Unity engine's input (Input, KeyCode): own code, written from the calls that src/
// makes. The host presses keys for one frame, holds keys, clicks the screen and sets the joystick
// package's axes and buttons.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Delete, Tab, Return, Escape, Space, Equals, Minus,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static bool mouseDown;
        internal static Vector3 mouse;
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> buttonsDown = new HashSet<string>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key) || held.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return 0; } }

        internal static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        internal static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }

        internal static void Reset()
        {
            down.Clear();
            held.Clear();
            mouseDown = false;
            mouse = Vector3.zero;
            axes.Clear();
            buttonsDown.Clear();
        }
    }
}
