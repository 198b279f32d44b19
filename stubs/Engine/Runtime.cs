// Stand-in for the Unity engine (UnityEngine): Time, Input and KeyCode, Application, PlayerPrefs (a JSON file), Debug, Handheld, Resources (registered prefabs) and TouchPhase. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Frame timing; the player loop advances it 0.02 s of unscaled time a frame.</summary>
    public static class Time
    {
        internal static float sDeltaTime;
        internal static float sUnscaledDeltaTime;
        internal static double sTime;
        internal static double sRealtime;
        internal static int sFrameCount;
        internal static bool sInFixedStep;
        private static float sTimeScale = 1f;

        /// <summary>Scaled seconds of this frame; inside the fixed step, fixedDeltaTime.</summary>
        public static float deltaTime => sInFixedStep ? fixedDeltaTime : sDeltaTime;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float unscaledDeltaTime => sUnscaledDeltaTime;

        /// <summary>Scaled seconds since play started.</summary>
        public static float time => (float)sTime;

        public static float realtimeSinceStartup => (float)sRealtime;

        public static int frameCount => sFrameCount;

        /// <summary>How fast game time runs (0 freezes it and stops the fixed step).</summary>
        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = Math.Max(0f, value); }
        }

        internal static void ResetState()
        {
            sDeltaTime = 0;
            sUnscaledDeltaTime = 0;
            sTime = 0;
            sRealtime = 0;
            sFrameCount = 0;
            sInFixedStep = false;
            sTimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        /// <summary>Advances one frame of aUnscaledSeconds.</summary>
        internal static void BeginFrame(float aUnscaledSeconds)
        {
            sUnscaledDeltaTime = aUnscaledSeconds;
            sDeltaTime = aUnscaledSeconds * sTimeScale;
            sTime += sDeltaTime;
            sRealtime += aUnscaledSeconds;
            sFrameCount++;
        }
    }

    /// <summary>Key codes, with Unity's names and numbers.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    /// <summary>The phase of a touch.</summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    /// <summary>Keys and mouse as the host holds them (PlayerLoopHost.SetHeldKeys / SetMousePosition), sampled once a frame.</summary>
    public static class Input
    {
        private static HashSet<KeyCode> sRequested = new HashSet<KeyCode>();
        private static HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
        private static HashSet<KeyCode> sHeldBefore = new HashSet<KeyCode>();
        private static Vector3 sMousePosition;

        /// <summary>True while the key is held.</summary>
        public static bool GetKey(KeyCode key) => sHeld.Contains(key);

        /// <summary>True in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => sHeld.Contains(key) && !sHeldBefore.Contains(key);

        /// <summary>True in the frame the key was released.</summary>
        public static bool GetKeyUp(KeyCode key) => !sHeld.Contains(key) && sHeldBefore.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>True in a frame where some key or mouse button went down.</summary>
        public static bool anyKeyDown
        {
            get
            {
                foreach (KeyCode tempKey in sHeld)
                {
                    if (!sHeldBefore.Contains(tempKey))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public static Vector3 mousePosition => sMousePosition;

        internal static void SetRequested(IEnumerable<KeyCode> aKeys)
        {
            sRequested = new HashSet<KeyCode>(aKeys ?? Array.Empty<KeyCode>());
            sRequested.Remove(KeyCode.None);
        }

        internal static void SetMousePosition(Vector3 aPosition)
        {
            sMousePosition = aPosition;
        }

        /// <summary>Samples the held keys for a new frame.</summary>
        internal static void BeginFrame()
        {
            sHeldBefore = sHeld;
            sHeld = new HashSet<KeyCode>(sRequested);
        }

        internal static void ResetState()
        {
            sRequested = new HashSet<KeyCode>();
            sHeld = new HashSet<KeyCode>();
            sHeldBefore = new HashSet<KeyCode>();
            sMousePosition = Vector3.zero;
        }
    }

    /// <summary>The application state.</summary>
    public static class Application
    {
        /// <summary>True between PlayerLoopHost.Start and Reset.</summary>
        public static bool isPlaying { get; internal set; }
    }

    /// <summary>Log output, written to stdout.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message?.ToString() ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + (message?.ToString() ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + (message?.ToString() ?? "Null"));
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Phone features; vibrations are counted.</summary>
    public static class Handheld
    {
        /// <summary>How many times Vibrate was called.</summary>
        public static int VibrateCount;

        public static void Vibrate()
        {
            VibrateCount++;
        }
    }

    /// <summary>
    /// Saved preferences (int, float, string by key), kept in a JSON file: loaded from FilePath on
    /// first use (or when FilePath changes) and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>The file the preferences are read from and saved to.</summary>
        public static string FilePath = "PlayerPrefs.prefs.json";

        private static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
        private static string sLoadedPath;

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return sValues.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            EnsureLoaded();
            return sValues.TryGetValue(key, out object tempValue) && tempValue is int tempInt ? tempInt : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            EnsureLoaded();
            return sValues.TryGetValue(key, out object tempValue) && tempValue is float tempFloat ? tempFloat : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            EnsureLoaded();
            return sValues.TryGetValue(key, out object tempValue) && tempValue is string tempString ? tempString : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            EnsureLoaded();
            sValues[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            EnsureLoaded();
            sValues[key] = value;
        }

        public static void SetString(string key, string value)
        {
            EnsureLoaded();
            sValues[key] = value ?? "";
        }

        public static void DeleteAll()
        {
            EnsureLoaded();
            sValues.Clear();
        }

        /// <summary>Writes every preference to FilePath.</summary>
        public static void Save()
        {
            EnsureLoaded();
            JsonWriterOptions tempOptions = new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (MemoryStream tempStream = new MemoryStream())
            {
                using (Utf8JsonWriter tempWriter = new Utf8JsonWriter(tempStream, tempOptions))
                {
                    tempWriter.WriteStartObject();
                    WriteSection<int>(tempWriter, "int", (aWriter, aKey, aValue) => aWriter.WriteNumber(aKey, aValue));
                    WriteSection<float>(tempWriter, "float", (aWriter, aKey, aValue) => aWriter.WriteNumber(aKey, aValue));
                    WriteSection<string>(tempWriter, "string", (aWriter, aKey, aValue) => aWriter.WriteString(aKey, aValue));
                    tempWriter.WriteEndObject();
                }

                string tempDirectory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
                Directory.CreateDirectory(tempDirectory);
                File.WriteAllBytes(FilePath, tempStream.ToArray());
            }
        }

        private static void WriteSection<T>(Utf8JsonWriter aWriter, string aName, Action<Utf8JsonWriter, string, T> aWrite)
        {
            aWriter.WriteStartObject(aName);
            foreach (KeyValuePair<string, object> tempPair in sValues)
            {
                if (tempPair.Value is T tempValue)
                {
                    aWrite(aWriter, tempPair.Key, tempValue);
                }
            }

            aWriter.WriteEndObject();
        }

        /// <summary>Reads FilePath if it is not the file read last (unsaved changes of the old file are dropped).</summary>
        private static void EnsureLoaded()
        {
            if (sLoadedPath == FilePath)
            {
                return;
            }

            sLoadedPath = FilePath;
            sValues.Clear();
            if (!File.Exists(FilePath))
            {
                return;
            }

            try
            {
                using (JsonDocument tempDocument = JsonDocument.Parse(File.ReadAllBytes(FilePath)))
                {
                    JsonElement tempRoot = tempDocument.RootElement;
                    if (tempRoot.TryGetProperty("int", out JsonElement tempInts))
                    {
                        foreach (JsonProperty tempProperty in tempInts.EnumerateObject())
                        {
                            sValues[tempProperty.Name] = tempProperty.Value.GetInt32();
                        }
                    }

                    if (tempRoot.TryGetProperty("float", out JsonElement tempFloats))
                    {
                        foreach (JsonProperty tempProperty in tempFloats.EnumerateObject())
                        {
                            sValues[tempProperty.Name] = tempProperty.Value.GetSingle();
                        }
                    }

                    if (tempRoot.TryGetProperty("string", out JsonElement tempStrings))
                    {
                        foreach (JsonProperty tempProperty in tempStrings.EnumerateObject())
                        {
                            sValues[tempProperty.Name] = tempProperty.Value.GetString();
                        }
                    }
                }
            }
            catch (Exception tempException) when (tempException is JsonException || tempException is FormatException || tempException is InvalidOperationException)
            {
                Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + tempException.Message);
                sValues.Clear();
            }
        }
    }

    /// <summary>
    /// Assets by path: the prefabs registered by the host (built once, in prefab mode) and blank
    /// assets (e.g. AudioClip) for other paths.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Action<GameObject>> sBuilders = new Dictionary<string, Action<GameObject>>();
        private static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(string, Type), Object> sBlankAssets = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// Registers the code that builds the prefab at the path (host side: stands in for the
        /// prefab file). It gets the root, named after the path's last segment; everything made
        /// inside it is a prefab asset: in no scene, sent no messages.
        /// </summary>
        public static void RegisterPrefab(string aPath, Action<GameObject> aBuild)
        {
            sBuilders[aPath] = aBuild;
            sPrefabs.Remove(aPath);
        }

        /// <summary>The prefab at the path, or null.</summary>
        public static Object Load(string path)
        {
            return GetPrefab(path);
        }

        /// <summary>The prefab (or a component on its root) at the path; for an asset type, a blank asset named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return (T)LoadAs(path, typeof(T));
        }

        private static Object LoadAs(string path, Type systemTypeInstance)
        {
            GameObject tempPrefab = GetPrefab(path);
            if (!(tempPrefab is null))
            {
                if (systemTypeInstance.IsInstanceOfType(tempPrefab))
                {
                    return tempPrefab;
                }

                if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return tempPrefab.GetComponent(systemTypeInstance);
                }

                return null;
            }

            bool tempIsAsset = typeof(Object).IsAssignableFrom(systemTypeInstance)
                && !typeof(Component).IsAssignableFrom(systemTypeInstance)
                && systemTypeInstance != typeof(GameObject)
                && !systemTypeInstance.IsAbstract
                && systemTypeInstance.GetConstructor(Type.EmptyTypes) != null;
            if (!tempIsAsset)
            {
                return null;
            }

            if (!sBlankAssets.TryGetValue((path, systemTypeInstance), out Object tempAsset) || !Object.IsAlive(tempAsset))
            {
                tempAsset = (Object)Activator.CreateInstance(systemTypeInstance);
                tempAsset.name = LastSegment(path);
                sBlankAssets[(path, systemTypeInstance)] = tempAsset;
            }

            return tempAsset;
        }

        private static GameObject GetPrefab(string aPath)
        {
            if (sPrefabs.TryGetValue(aPath, out GameObject tempPrefab) && Object.IsAlive(tempPrefab))
            {
                return tempPrefab;
            }

            if (!sBuilders.TryGetValue(aPath, out Action<GameObject> tempBuild))
            {
                return null;
            }

            Lifecycle.sPrefabDepth++;
            try
            {
                tempPrefab = new GameObject(LastSegment(aPath));
                tempBuild(tempPrefab);
            }
            finally
            {
                Lifecycle.sPrefabDepth--;
            }

            sPrefabs[aPath] = tempPrefab;
            return tempPrefab;
        }

        private static string LastSegment(string aPath)
        {
            int tempSlash = aPath.LastIndexOf('/');
            return tempSlash < 0 ? aPath : aPath.Substring(tempSlash + 1);
        }
    }
}
