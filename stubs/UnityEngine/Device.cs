// Stand-in for Unity's static device classes: Debug (prints to stderr), Time (the frame loop's
// clock), Screen (1080 x 1920 unless the host sets a size), Application, Input (keys held by the
// host) and Random (System.Random).
using System;
using System.IO;
using Stubs;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message)
        {
            Console.Error.WriteLine("[log] " + message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("[warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[error] " + message);
        }
    }

    /// <summary>
    /// Each frame adds exactly 1/60 s; the real clock is never read.
    /// </summary>
    public static class Time
    {
        public static float time => (float) (Runtime.FrameCount / 60.0);

        public static float realtimeSinceStartup => (float) (Runtime.FrameCount / 60.0);

        public static float deltaTime => 1f / 60f;
    }

    public enum ScreenOrientation
    {
        Portrait
    }

    public static class Screen
    {
        public static int width => Runtime.ScreenWidth;

        public static int height => Runtime.ScreenHeight;

        public static ScreenOrientation orientation { get; set; }
    }

    public static class Application
    {
        /// <summary>
        /// PERSISTENT_DATA_PATH when set, otherwise a folder under the temp folder; it is created
        /// when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
                }
                path = Path.TrimEndingDirectorySeparator(path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version => "1.0";

        /// <summary>
        /// Opens nothing: the URL is logged, as the device would show the page, and kept for the
        /// host (Stubs.Host.LastOpenedUrl).
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            Runtime.LastOpenedUrl = url;
        }
    }

    public static class Input
    {
        public static bool GetKey(string name)
        {
            return Runtime.HeldKeys.Contains(name);
        }
    }

    public static class Random
    {
        private static readonly System.Random Source = new System.Random();

        public static float value => (float) Source.NextDouble();

        public static float Range(float min, float max)
        {
            return min + (float) Source.NextDouble() * (max - min);
        }
    }
}
