// Stand-in for Unity's Time, Random, Input, Screen, SystemInfo and Profiler (UnityEngine), written for this project: values the Engine frame loop sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float engDelta, engUnscaledDelta;
        internal static double engTime, engUnscaledTime;
        static float scale = 1f;

        public static float deltaTime { get { return engDelta; } }
        public static float unscaledDeltaTime { get { return engUnscaledDelta; } }
        public static float time { get { return (float)engTime; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Never returns max, since NextDouble stays below 1, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
        public static Vector3 onUnitSphere { get { Vector3 v; do v = insideUnitSphere; while (v.sqrMagnitude < 1e-4f); return v.normalized; } }
    }

    public enum KeyCode { Escape = 27, Menu = 319 }

    // Keys are down only for the frame after the example's `key` command; no tilt.
    public static class Input
    {
        internal static HashSet<KeyCode> engDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return engDown.Contains(key); }
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, whereas Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        // the device's memory: the setting DEVICE_MEMORY_MB, else 2048
        public static int systemMemorySize
        {
            get
            {
                int mb;
                return int.TryParse(Environment.GetEnvironmentVariable("DEVICE_MEMORY_MB"), out mb) ? mb : 2048;
            }
        }
    }

    public static class Profiler
    {
        public static int maxNumberOfSamplesPerFrame { get; set; }
    }
}
