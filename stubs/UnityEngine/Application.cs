// Stand-in for Unity's Application, Screen, Time, Debug, Input, KeyCode, Mathf and Random.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/');
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MotoRacing");
        public static bool runInBackground;
        public static int targetFrameRate;
        public static bool isQuit;                   // 由宿主程序读取

        static Application() { Directory.CreateDirectory(persistentDataPath); }

        /// <summary>
        /// Quit only sets isQuit for the host loop to poll, where Unity would shut the player down.
        /// </summary>
        public static void Quit() { isQuit = true; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float realtimeSinceStartup;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode
    {
        Return, Escape, KeypadEnter, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        /// <summary>
        /// This returns exactly -1, 0 or 1 from held arrow keys at once, while Unity's GetAxis
        /// eases toward those values.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            return (s_Held.Contains(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0)
                - (s_Held.Contains(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Acos(float f) { return (float)Math.Acos(f); }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();
        public static float Range(float min, float max) { return min + s_Random.Next(0, 1000001) / 1000000f * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
    }
}
