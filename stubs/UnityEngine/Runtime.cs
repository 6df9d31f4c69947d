// Stand-in for the Unity engine: time, input (set by the host), screen, cursor, application, logging and
// the Inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { A, B, D, E, M, R, S, U, W, Escape, LeftShift }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly bool[] mouse = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; } = new Vector3(Screen.width / 2, Screen.height / 2, 0f);

        static KeyCode Named(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Named(name)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Named(name)); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Named(name)); }
        public static bool GetMouseButton(int button) { return mouse[button]; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 here; Unity reports the real window or screen resolution.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public enum LogType { Error, Log }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        /// <summary>
        /// Only raises the quitting event here; Unity also ends the player.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }

        internal static void Log(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (logMessageReceived != null)
                logMessageReceived(text, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message, LogType.Log); }
        public static void LogError(object message) { Application.Log(message, LogType.Error); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { set { } }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
