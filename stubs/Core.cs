// Stand-in for the game engine's services (UnityEngine): Time, PlayerPrefs, Resources, Random,
// Debug, Application, Input, Camera, WaitForSeconds, AsyncOperation and RequireComponent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>Saved values, in memory for the process; each key keeps the type it was set with.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        // Host-facing: the tests start each run with no saved values.
        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>Loads the files under Resources/ beside the program, named after the file.</summary>
    public static class Resources
    {
        static string Find(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
        }

        public static Object Load(string path)
        {
            var file = Find(path);
            if (file == null)
            {
                return null;
            }
            switch (Path.GetExtension(file))
            {
                case ".png":
                    return new Sprite { name = Path.GetFileNameWithoutExtension(file) };
                case ".controller":
                    return new RuntimeAnimatorController { name = Path.GetFileNameWithoutExtension(file) };
                default:
                    return new Object { name = Path.GetFileNameWithoutExtension(file) };
            }
        }

        /// <summary>
        /// Each call builds a new T named after the file, whatever the file holds. Unity returns
        /// the asset stored at that path, and null when that asset is not a T.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var file = Find(path);
            if (file == null)
            {
                return null;
            }
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        // Host-facing setter: the host says which platform the game runs on.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            // Quit only sets a flag that makes every later Engine.Step return at once, so the
            // process keeps running. A Unity player closes instead.
            Engine.QuitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.RequestScene(Engine.SceneIndex(name), new AsyncOperation());
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.up.Contains(key);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation { get; set; } = true;
        // Host-facing: the switch has happened.
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
