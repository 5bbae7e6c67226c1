// Stand-in for Unity's Application, QualitySettings and Debug (UnityEngine), written for this project.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, WindowsEditor = 7 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string engLevelName = "";
        internal static int engLevel = -1;

        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0"; } }
        public static string persistentDataPath { get { return AppContext.BaseDirectory; } }
        public static string loadedLevelName { get { return engLevelName; } }
        public static int loadedLevel { get { return engLevel; } }
        public static int levelCount { get { return Engine.SceneCount; } }

        // The level loads at the end of the frame.
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index)); }
        public static void Quit() { Engine.RequestQuit(); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    // Four levels, as the game's settings slider has.
    public static class QualitySettings
    {
        internal const int DefaultLevel = 2;
        static int level = DefaultLevel;

        public static string[] names { get { return new string[] { "Basic", "Low", "Medium", "High" }; } }
        public static float shadowDistance { get; set; } = 40f;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, 3); }
    }

    // Prints one line per call to Engine.Out.
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Engine.Print(Text(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Engine.Print("Warning: " + Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Engine.Print("Error: " + Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception)
        {
            string trace = exception.StackTrace ?? "";
            int nl = trace.IndexOf('\n');
            LogError(exception.GetType().Name + ": " + exception.Message + " " + (nl >= 0 ? trace.Substring(0, nl) : trace).Trim());
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
