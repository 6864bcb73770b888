// Part of a stand-in for the Unity engine, not the engine: application paths, screen, console and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string persistentPath;

        /// <summary>The folder that holds Resources/ (beside the binaries by default); settable.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>Where saves go: a folder of the stand-in's own by default, created on demand; settable.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    persistentPath = Path.Combine(Path.GetTempPath(), "unity-stand-in");
                    Directory.CreateDirectory(persistentPath);
                }
                return persistentPath;
            }
            set => persistentPath = value;
        }

        /// <summary>No browser here: the address is written to standard output.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    /// <summary>Logs to the console; the Draw calls draw nothing.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    /// <summary>Resources.Load gives a blank asset of the asked type named after the last part of its path
    /// (the same one for the same path); a GameObject asked for is a prefab.</summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue((typeof(T), path), out Object asset))
            {
                string name = Path.GetFileName(path);
                asset = typeof(T) == typeof(GameObject) ? Engine.NewPrefab(name) : (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = name;
                loaded[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }

        internal static void Reset() => loaded.Clear();
    }
}
