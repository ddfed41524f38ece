// Stands in for Unity's engine: a plain replacement written from the scripts' calls, not the engine.
// Plain devices: input that the host sets, sound and animation that keep their state, immediate-mode GUI.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D, Q, E, C, K, P, Y, T, U, Space, LeftShift, RightShift }

    public static class Input
    {
        // Set by the host each frame: what is held, and what went down this frame.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool[] buttons = new bool[2];
        public static bool[] buttonsDown = new bool[2];
        public static Vector3 mousePosition;
        public static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }

        public static float GetAxis(string axis)
        {
            return axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values;

        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetBool(string name, bool value) { Set(name, value); }
        public float GetFloat(string name) { return (float)values[name]; }

        void Set(string name, object value)
        {
            if (values == null) values = new Dictionary<string, object>();
            values[name] = value;
        }

        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.values = null;
            return a;
        }
    }

    public class MeshRenderer : Component { }

    public enum TextAnchor { MiddleLeft }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static Color color = new Color(1, 1, 1, 1);
        // What was drawn this frame, for the host to show.
        public static List<string> windows = new List<string>();
        public static List<string> labels = new List<string>();
        static Rect window;
        static Vector3 lastPointer;
        static bool lastHeld;

        public static Rect Window(int id, Rect rect, WindowFunction func, string title)
        {
            windows.Add(title);
            window = rect;
            func(id);
            Rect moved = window;
            window = new Rect();
            return moved;
        }

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }

        // True on a left click inside it; inside a window, the rect is counted from the window's corner.
        public static bool Button(Rect position, string text)
        {
            Vector3 p = Input.mousePosition;
            return Input.buttonsDown[0] && position.Contains(p.x - window.x, Screen.height - p.y - window.y);
        }

        // Moves the window with the pointer while the left button stays held from a point inside it.
        public static void DragWindow()
        {
            Vector3 p = Input.mousePosition;
            if (Input.buttons[0] && lastHeld && window.Contains(lastPointer.x, Screen.height - lastPointer.y))
            {
                window.x += p.x - lastPointer.x;
                window.y -= p.y - lastPointer.y;
            }
        }

        internal static void EndFrame()
        {
            lastPointer = Input.mousePosition;
            lastHeld = Input.buttons[0];
        }

        internal static void BeginFrame()
        {
            windows.Clear();
            labels.Clear();
        }
    }
}
