// Stand-in for Unity's Time, Random, Input, Screen, SystemInfo and Profiler (UnityEngine), written for this project: values the Engine frame loop sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float engDelta, engUnscaledDelta;
        internal static double engTime, engUnscaledTime, engLevelLoadTime;
        static float scale = 1f;

        public static float deltaTime { get { return engDelta; } }
        public static float unscaledDeltaTime { get { return engUnscaledDelta; } }
        public static float smoothDeltaTime { get { return engDelta; } }
        public static float time { get { return (float)engTime; } }
        public static float unscaledTime { get { return (float)engUnscaledTime; } }
        public static float realtimeSinceStartup { get { return (float)engUnscaledTime; } }
        public static float timeSinceLevelLoad { get { return (float)(engTime - engLevelLoadTime); } }
        public static float fixedDeltaTime { get { return Engine.FrameStep; } set { } }
        public static float fixedTime { get { return (float)engTime; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int seed { set { rng = new System.Random(value); } }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
        public static Vector3 onUnitSphere { get { Vector3 v; do v = insideUnitSphere; while (v.sqrMagnitude < 1e-4f); return v.normalized; } }
        public static Vector2 insideUnitCircle { get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    // Keys are down only for the frame after the example's `key` command; no touches, no tilt.
    public static class Input
    {
        internal static HashSet<KeyCode> engDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return engDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return engDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
        public static bool multiTouchEnabled { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
    }

    public static class Profiler
    {
        public static int maxNumberOfSamplesPerFrame { get; set; }
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}
