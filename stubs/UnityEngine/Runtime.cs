// Stands in for Unity's engine API: Time, Input, Screen, Application, Debug, Handheld and immediate-mode GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        /// Scaled frame time; the fixed step inside FixedUpdate.
        public static float deltaTime { get { return PlayerLoop.inFixed ? fixedDeltaTime : PlayerLoop.dt; } }
        public static float unscaledDeltaTime { get { return PlayerLoop.udt; } }
        public static float time { get { return (float)PlayerLoop.time; } }
        /// <summary>
        /// Fixed at 0.02 and readable only inside the assembly in this stub, whereas Unity's
        /// Time.fixedDeltaTime is a public property that can be set.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
        public static int frameCount { get { return PlayerLoop.frame; } }
    }

    public enum KeyCode { Escape, Space }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static Vector2[] touches = new Vector2[0];
        static Vector3 mouse;
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// Fingers held (none = released); touchCount follows.
        public static void SetTouches(params Vector2[] positions)
        {
            touches = positions ?? new Vector2[0];
            if (touches.Length > 0) mouse = touches[0];
        }
        /// GetKeyDown(key) is true during the next frame only.
        public static void PressKey(KeyCode key) { pending.Add(key); }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return new Touch { position = touches[index] }; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void BeginFrame()
        {
            down = pending;
            pending = new HashSet<KeyCode>();
        }
        internal static void EndFrame() { down.Clear(); }
        internal static void Clear()
        {
            touches = new Vector2[0];
            mouse = Vector3.zero;
            pending.Clear();
            down.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1280 by 720 in this stub, whereas Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// From env var GAME_LANGUAGE (a SystemLanguage name), English by default.
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage l;
                return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out l) ? l : SystemLanguage.English;
            }
        }
        /// <summary>
        /// Only logs the URL in this stub, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        static void Write(string s) { if (PlayerLoop.Log != null) PlayerLoop.Log(s); }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing in this stub, whereas Unity vibrates a handheld device.
        /// </summary>
        public static void Vibrate() { }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object { }

    public class GUI
    {
        /// Texts drawn by GUI.Label during the last OnGUI pass.
        public static List<string> Labels = new List<string>();
        /// <summary>
        /// Only records the text in this stub: position and style are ignored and nothing is drawn,
        /// unlike Unity.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(text); }
    }
}
