// Stand-in for the Unity engine's static services: input, time, screen, the application,
// PlayerPrefs (kept in a file in the data folder), JsonUtility, Debug and SystemInfo. What the
// host sets and reads back is in Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using EngineHost;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.MousePosition;

        public static bool GetKeyDown(KeyCode key) => Engine.IsKeyDown(key);
    }

    public static class Time
    {
        public static float time => (float)Engine.time;

        public static float deltaTime => Engine.DeltaTime;
    }

    public static class Screen
    {
        public static int width => Engine.ScreenWidth;

        public static int height => Engine.ScreenHeight;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string version => Engine.Version;

        // The network is there only through the proxy that the host names.
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Engine.Proxy) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// This only sets a flag for the host and logs a line, so the process keeps running. A
        /// Unity player build quits the application.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// The URL is only recorded and logged, and nothing is opened. Unity hands it to the system
        /// to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadScene(name);
        }
    }

    public static class PlayerPrefs
    {
        static Store store;

        static Store Current => store ?? (store = Store.Load("playerprefs.json"));

        internal static void Reload()
        {
            store = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Current.Values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Current.Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Current.Values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Current.Values[key] = JsonSerializer.SerializeToElement(value);
        }

        /// <summary>
        /// The file is written only when this is called. Unity also writes PlayerPrefs to disk when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            Current.Save();
        }
    }

    // A set of saved values in one file of the data folder.
    internal sealed class Store
    {
        readonly string path;

        public Dictionary<string, JsonElement> Values { get; }

        Store(string path, Dictionary<string, JsonElement> values)
        {
            this.path = path;
            Values = values;
        }

        public static Store Load(string fileName)
        {
            string path = Path.Combine(Engine.DataFolder, fileName);
            var values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                : new Dictionary<string, JsonElement>();
            return new Store(path, values);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        // Fills the public and [SerializeField] fields that the text names.
        public static T FromJson<T>(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                object result = Activator.CreateInstance(typeof(T), true);
                foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (serialized && document.RootElement.TryGetProperty(field.Name, out JsonElement value))
                    {
                        // Each value goes through System.Text.Json with default settings, which
                        // read public properties but not fields. A nested class's fields therefore
                        // stay unset, while Unity's JsonUtility fills them.
                        field.SetValue(result, value.Deserialize(field.FieldType));
                    }
                }
                return (T)result;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message?.ToString() ?? "Null");
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception.GetType().Name + ": " + exception.Message);
        }

        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class SystemInfo
    {
        static string id;

        // The same on one machine: a hash of the machine's id, or of its name where it has none.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                    id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return id;
            }
        }
    }
}
