// Stand-in for the Unity engine, written from this project's calls: the screen, the keys and the
// immediate mode GUI. Nothing is drawn: each OnGUI call records, in draw order, what it shows, and
// answers the clicks, typed text and slider values the host has set for the frame.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Return, Escape, Space, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public enum EventType
    {
        Repaint,
        keyDown
    }

    public class Event
    {
        public EventType type { get; private set; }
        public KeyCode keyCode { get; private set; }

        /// <summary>
        /// A keyDown event in the frame a key goes down, a repaint otherwise.
        /// </summary>
        public static Event current { get; private set; }

        internal static void Begin(KeyCode down)
        {
            current = new Event { type = down == KeyCode.None ? EventType.Repaint : EventType.keyDown, keyCode = down };
        }
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> _framesHeld = new Dictionary<KeyCode, int>();
        private static readonly List<KeyCode> _goingDown = new List<KeyCode>();
        private static List<KeyCode> _down = new List<KeyCode>();

        internal static void Hold(KeyCode key, int frames)
        {
            _framesHeld[key] = frames;
            _goingDown.Add(key);
        }

        internal static void BeginFrame()
        {
            _down = new List<KeyCode>(_goingDown);
            _goingDown.Clear();
            Event.Begin(_down.Count > 0 ? _down[0] : KeyCode.None);
        }

        internal static void EndFrame()
        {
            foreach (KeyCode key in new List<KeyCode>(_framesHeld.Keys))
            {
                if (--_framesHeld[key] <= 0)
                    _framesHeld.Remove(key);
            }
        }

        /// <summary>
        /// Key names are the KeyCode names in any case, such as "m" or "return".
        /// </summary>
        internal static KeyCode Parse(string name)
        {
            return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        }

        public static bool GetKey(KeyCode key) { return _framesHeld.ContainsKey(key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
    }

    public static class Screen
    {
        private static Resolution _current = new Resolution { width = 1024, height = 768 };

        public static int width { get { return _current.width; } }
        public static int height { get { return _current.height; } }
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; }

        public static Resolution currentResolution
        {
            get { return _current; }
        }

        public static Resolution[] resolutions
        {
            get { return (Resolution[])Host.Resolutions.Clone(); }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size applies at once. Unity switches the resolution at the end of the frame.
            _current = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public class GUILayoutOption
    {
    }

    public static class GUI
    {
        internal static List<string> shown = new List<string>();
        internal static List<string> lastShown = new List<string>();
        internal static string clickLabel;
        internal static int clickNumber;
        internal static string typed;
        internal static float? slide;
        internal static int slideNumber;
        private static readonly Dictionary<string, int> _seen = new Dictionary<string, int>();
        private static int _sliders;

        public static GUISkin skin { get; set; }

        internal static void BeginFrame()
        {
            shown = new List<string>();
            _seen.Clear();
            _sliders = 0;
        }

        internal static void EndFrame()
        {
            lastShown = shown;
            clickLabel = null;
            typed = null;
            slide = null;
        }

        /// <summary>
        /// True for the control the host clicked: the n-th one drawn with that label.
        /// </summary>
        internal static bool Clicked(string label)
        {
            int seen;
            _seen.TryGetValue(label, out seen);
            _seen[label] = ++seen;
            return label == clickLabel && seen == clickNumber;
        }

        internal static float Slider(float value)
        {
            return slide.HasValue && ++_sliders == slideNumber ? slide.Value : value;
        }

        public static void Label(Rect position, string text)
        {
            shown.Add("label: " + text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            shown.Add("texture: " + (image == null ? "" : image.name));
        }

        /// <summary>
        /// Control names and focus requests are ignored here. Unity moves keyboard focus to the
        /// named control.
        /// </summary>
        public static void SetNextControlName(string name)
        {
        }

        public static void FocusControl(string name)
        {
        }
    }

    public static class GUILayout
    {
        private static readonly GUILayoutOption _option = new GUILayoutOption();

        public static GUILayoutOption Width(float width) { return _option; }
        public static GUILayoutOption ExpandWidth(bool expand) { return _option; }
        public static GUILayoutOption ExpandHeight(bool expand) { return _option; }

        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        /// <summary>
        /// The scroll position comes back unchanged, since nothing scrolls. All layout calls here
        /// ignore their sizes and options.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.shown.Add("label: " + text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.shown.Add("button: " + text);
            return GUI.Clicked(text);
        }

        /// <summary>
        /// Clicking the toggle's label flips it.
        /// </summary>
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.Clicked(text))
                value = !value;
            GUI.shown.Add("toggle: [" + (value ? "x" : " ") + "] " + text);
            return value;
        }

        /// <summary>
        /// Returns what the host typed in this frame, cut to maxLength.
        /// </summary>
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            if (GUI.typed != null)
                text = GUI.typed.Length > maxLength ? GUI.typed.Substring(0, maxLength) : GUI.typed;
            GUI.shown.Add("textfield: " + text);
            return text;
        }

        /// <summary>
        /// Text typed by the host never reaches a text area; it keeps the text it was given. Unity
        /// lets the user edit it like a text field.
        /// </summary>
        public static string TextArea(string text, params GUILayoutOption[] options)
        {
            GUI.shown.Add("textarea: " + text);
            return text;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            value = Mathf.Clamp(GUI.Slider(value), leftValue, rightValue);
            GUI.shown.Add("slider: " + value.ToString("0.00", CultureInfo.InvariantCulture));
            return value;
        }
    }
}
