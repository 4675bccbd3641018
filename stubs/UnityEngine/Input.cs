// Stand-in for the Unity engine: keyboard/joystick keys, axes and touches, as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds key, axis and touch state set by the host. Keys queued since the last frame become
    /// visible when a frame begins and are cleared when it ends.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5,
        Alpha6, Alpha7, Alpha8, Alpha9, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W,
        X, Y, Z, Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11,
        F12, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10,
        JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15,
        JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19, Joystick1Button0,
        Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
        Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10,
        Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15,
        Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19
    }

    /// <summary>State is set through Host.Press/Hold/Release/SetAxis/TouchCount.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), tapQueue = new HashSet<KeyCode>(),
            downQueue = new HashSet<KeyCode>(), tap = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static int touches;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key) || down.Contains(Pad1(key));
        public static bool GetKey(KeyCode key) => held.Contains(key) || tap.Contains(key) || held.Contains(Pad1(key)) || tap.Contains(Pad1(key));
        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
        /// not defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static int touchCount => touches;

        /// <summary>JoystickButtonN (any pad) is down while pad 1's Joystick1ButtonN is.</summary>
        static KeyCode Pad1(KeyCode key) => key >= KeyCode.JoystickButton0 && key <= KeyCode.JoystickButton19
            ? key + (KeyCode.Joystick1Button0 - KeyCode.JoystickButton0) : key;

        internal static void BeginFrame()
        {
            Swap(ref tap, ref tapQueue); Swap(ref down, ref downQueue);
        }
        internal static void EndFrame() { tap.Clear(); down.Clear(); }
        static void Swap(ref HashSet<KeyCode> a, ref HashSet<KeyCode> b) { var t = a; a = b; b = t; b.Clear(); }
        internal static void Clear()
        {
            held.Clear(); tapQueue.Clear(); downQueue.Clear(); tap.Clear(); down.Clear(); axes.Clear(); touches = 0;
        }
    }
}
