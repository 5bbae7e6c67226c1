// Stand-in for Unity's Application, QualitySettings and Debug (UnityEngine), written for this project.
using System;

namespace UnityEngine
{
    public static class Application
    {
        internal static string engLevelName = "";
        internal static int engLevel = -1;

        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; }
        public static string loadedLevelName { get { return engLevelName; } }

        // The level loads at the end of the frame.
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void Quit() { Engine.RequestQuit(); }
    }

    // Four levels, as the game's settings slider has.
    public static class QualitySettings
    {
        internal const int DefaultLevel = 2;
        static int level = DefaultLevel;

        public static float shadowDistance { get; set; } = 40f;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, 3); }
    }

    // Prints one line per call to Engine.Out.
    public static class Debug
    {
        public static void Log(object message) { Engine.Print(Text(message)); }
        public static void LogWarning(object message) { Engine.Print("Warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Print("Error: " + Text(message)); }
        public static void LogException(Exception exception)
        {
            string trace = exception.StackTrace ?? "";
            int nl = trace.IndexOf('\n');
            LogError(exception.GetType().Name + ": " + exception.Message + " " + (nl >= 0 ? trace.Substring(0, nl) : trace).Trim());
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
