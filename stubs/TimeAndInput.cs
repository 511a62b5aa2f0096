// Stand-in for Unity's Time, Input, KeyCode, Cursor, Application and Debug: time is stepped by
// the host, input is set by the host for each frame, and Debug and Application write to stdout.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount;
        internal static void Reset() { time = deltaTime = 0f; fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; }
    }

    public enum KeyCode
    {
        Escape, U
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> down = new HashSet<string>();
        internal static HashSet<string> up = new HashSet<string>();

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Press(string key) { if (held.Add(key)) down.Add(key); }
        internal static void Release(string key) { if (held.Remove(key)) up.Add(key); }

        static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }
        /// <summary>
        /// Only a null or empty name is rejected here. Unity throws this exception for any name
        /// that is not a known key.
        /// </summary>
        static string Check(string name)
        {
            if (name == null || name.Length == 0) throw new ArgumentException("Input Key named: " + name + " is unknown");
            return name;
        }
        public static bool GetKey(string name) { return held.Contains(Check(name)); }
        public static bool GetKeyDown(string name) { return down.Contains(Check(name)); }
        public static bool GetKeyUp(string name) { return up.Contains(Check(name)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
        /// <summary>
        /// Any name is accepted and simply looked up, so an unknown button gives false. Unity
        /// throws when the button is not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string name) { return down.Contains(name); }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
        internal static void Reset() { lockState = CursorLockMode.None; visible = true; }
    }

    public static class Application
    {
        internal static string lastOpenedURL;
        internal static bool quitRequested;
        internal static void Reset() { lastOpenedURL = null; quitRequested = false; }
        public static void OpenURL(string url) { lastOpenedURL = url; Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { quitRequested = true; Console.WriteLine("Application.Quit"); }
    }

    public static class Debug
    {
        internal static bool quiet;
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        public static void LogError(object message) { if (!quiet) Console.WriteLine("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
