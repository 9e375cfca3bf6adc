// Stand-in for Unity's input and immediate-mode GUI (UnityEngine). The host sets the mouse, touches, keys, axes
// and typed GUI text before a frame; the game reads them as it would on a device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape = 27, A = 97, D = 100, L = 108, S = 115, W = 119
    }

    public static class Input
    {
        static readonly HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static Touch[] touchList = new Touch[0];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        // Host side: the state for the next frame.
        public static void SetMouseButton(int button, bool held, Vector3 position)
        {
            mousePosition = position;
            if (held && buttons.Add(button)) buttonsDown.Add(button);
            if (!held && buttons.Remove(button)) buttonsUp.Add(button);
        }
        public static void SetTouches(params Touch[] list) { touchList = list; }
        public static void SetKey(KeyCode key, bool held)
        {
            if (held && keys.Add(key)) keysDown.Add(key);
            if (!held) keys.Remove(key);
        }
        internal static void EndFrame() { buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); }
        internal static void Clear() { EndFrame(); buttons.Clear(); keys.Clear(); touchList = new Touch[0]; axes.Clear(); mousePosition = Vector3.zero; }
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        public static void Label(Rect position, string text) { GUILayout.Drawn.Add("label: " + text); }
    }

    public static class GUILayout
    {
        // What the last GUI pass drew, for the host to show.
        public static List<string> Drawn = new List<string>();
        static List<string> drawing = new List<string>();
        // Typed text for the next text field drawn, and the label of the button pressed in the next GUI pass.
        public static string TypedText, PressedButton;

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            if (TypedText != null) { text = TypedText; TypedText = null; }
            drawing.Add("field: " + text);
            return text;
        }
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            drawing.Add("button: " + text);
            if (PressedButton != text) return false;
            PressedButton = null;
            return true;
        }
        public static void Space(float pixels) { }
        internal static void BeginFrame() { drawing = new List<string>(); Drawn = drawing; }
        internal static void EndFrame() { PressedButton = null; }
        internal static void Clear() { Drawn = new List<string>(); drawing = Drawn; TypedText = PressedButton = null; }
    }
}
