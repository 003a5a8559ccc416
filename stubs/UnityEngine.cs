// Stand-in for the Unity engine (UnityEngine), which cannot run here. It holds only the members
// that LevelManager calls and draws nothing: each texture, label, box and button drawn, each sound
// played and each scene load is written as one line to Host.lines. What the host program feeds
// the game (screen, frame time, keys, touches, platform, one click) is settable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: the lines of what was drawn, played and loaded, and the pending click.
    /// </summary>
    public static class Host
    {
        public static readonly List<string> lines = new List<string>();
        public static Vector2? click;

        // Windows drawn in this OnGUI pass, and those of the last pass, which sit on top of the
        // rest in this one.
        internal static List<Rect> windows = new List<Rect>();
        internal static List<Rect> windowsOnTop = new List<Rect>();

        /// <summary>
        /// Starts a frame: clears the last frame's lines and input.
        /// </summary>
        public static void NewFrame()
        {
            lines.Clear();
            click = null;
            Input.keys.Clear();
            Input.touches = new Touch[0];
            windowsOnTop = windows;
            windows = new List<Rect>();
        }

        // Writes one line, with the rect in screen coordinates, and returns that rect.
        internal static Rect Draw(string kind, string what, string style, Rect position)
        {
            var rect = new Rect(position.x + GUI.origin.x, position.y + GUI.origin.y, position.width, position.height);
            var styleName = style == null ? string.Empty : " " + (GUI.skin == null ? "" : GUI.skin.name + ".") + style;
            lines.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1}{2} ({3:0.#}, {4:0.#}, {5:0.#}, {6:0.#})",
                kind, what, styleName, rect.x, rect.y, rect.width, rect.height));
            return rect;
        }
    }

    public class Object
    {
        public string name;
    }

    public class MonoBehaviour : Object
    {
        /// <summary>
        /// Calls this behaviour's method of that name, as Unity calls Start, Update and OnGUI.
        /// </summary>
        public void SendMessage(string methodName)
        {
            GetType()
                .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class GUISkin : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode
    {
        Escape,
        LeftArrow,
        RightArrow
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        Android,
        IPhonePlayer
    }

    public enum ScaleMode
    {
        StretchToFill
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Input
    {
        /// <summary>The keys pressed down in this frame.</summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static string loadedLevelName = string.Empty;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Host.lines.Add("load " + name);
        }
    }

    /// <summary>
    /// An in-memory store. Each value is kept as its text, so a number set as a string reads back
    /// with GetInt.
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, string> store = new SortedDictionary<string, string>();

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int number;
            return store.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                ? number
                : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            store[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return store.TryGetValue(key, out value) ? value : defaultValue;
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin;
        public static int depth;

        // The origin of what is drawn: the screen's, or a window's while its function runs.
        internal static Vector2 origin;
        internal static bool inWindow;

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Host.Draw("texture", image.name, null, position);
        }

        public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }

        public static void Label(Rect position, string text, string style)
        {
            Host.Draw("label", "\"" + text + "\"", style, position);
        }

        public static void Box(Rect position, string text, string style)
        {
            Host.Draw("box", "\"" + text + "\"", style, position);
        }

        /// <summary>
        /// True for the first button drawn that holds the click, once. Outside a window, a click
        /// on a window does not reach it.
        /// </summary>
        public static bool Button(Rect position, string text, string style)
        {
            var rect = Host.Draw("button", "\"" + text + "\"", style, position);
            if (Host.click == null || !rect.Contains(Host.click.Value))
            {
                return false;
            }
            var point = Host.click.Value;
            if (!inWindow && Host.windowsOnTop.Exists(window => window.Contains(point)))
            {
                return false;
            }
            Host.click = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
        {
            Host.windows.Add(screenRect);
            GUI.origin = new Vector2(screenRect.x, screenRect.y);
            GUI.inWindow = true;
            func(id);
            GUI.origin = new Vector2();
            GUI.inWindow = false;
            return screenRect;
        }

        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }
    }
}
