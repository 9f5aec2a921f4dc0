// Stand-in for the Unity engine (UnityEngine): a plain replacement so the scripts build and run outside the engine.
// Debug, Application, Resources, Time, SystemInfo, coroutines, UnityEngine.Events and the analytics SDK.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Writes to the console and raises UnityHost.Log.</summary>
    public static class Debug
    {
        public static void Log(object message) { UnityHost.WriteLog(Convert.ToString(message)); }
        public static void LogWarning(object message) { UnityHost.WriteLog("Warning: " + message); }
        public static void LogError(object message) { UnityHost.WriteLog("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>True while the host runs; a test may clear it to take the editor paths.</summary>
        public static bool isPlaying = true;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>Records the request (UnityHost.LoadedLevels) and the level name; no scene is loaded.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            UnityHost.LoadedLevels.Add(name);
        }
        public static string dataPath { get { return UnityHost.DataPath; } }
        public static string streamingAssetsPath { get { return UnityHost.StreamingAssetsPath; } }
        /// <summary>Created when missing, as the engine guarantees the folder exists.</summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(UnityHost.PersistentDataPath); return UnityHost.PersistentDataPath; } }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }
        public byte[] bytes { get { return (byte[])m_bytes.Clone(); } }
        public string text
        {
            get
            {
                using (var r = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true)) return r.ReadToEnd();
            }
        }
    }

    /// <summary>Loads TextAssets from UnityHost.ResourcesPath; the path has no extension.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string full = Path.Combine(UnityHost.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var ext in new[] { ".xml", ".txt", ".bytes" })
                if (File.Exists(full + ext)) return new TextAsset(file, File.ReadAllBytes(full + ext));
            foreach (var f in Directory.GetFiles(dir, file + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == file) return new TextAsset(file, File.ReadAllBytes(f));
            return null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return UnityHost.DeviceUniqueIdentifier; } }
    }

    public class YieldInstruction { }

    /// <summary>Resumes after the frame's GUI pass.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running routine: yield null waits a frame, WaitForEndOfFrame the frame's end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator m_routine;
        internal int m_frame;
        internal bool m_endOfFrame, m_done;
        internal Coroutine(IEnumerator routine) { m_routine = routine; }

        internal void Step()
        {
            m_endOfFrame = false;
            m_frame = Time.frameCount;
            if (!m_routine.MoveNext()) { m_done = true; return; }
            object y = m_routine.Current;
            m_endOfFrame = y is WaitForEndOfFrame;
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>Marks the namespace the scripts import.</summary>
    public delegate void UnityAction();
}

namespace UnityEngine.Cloud.Analytics
{
    /// <summary>Records and prints the project id and user id; sends nothing.</summary>
    public static class UnityAnalytics
    {
        public static string ProjectId { get; internal set; }
        public static string UserId { get; internal set; }

        public static void StartSDK(string projectId)
        {
            ProjectId = projectId;
            Console.WriteLine("UnityAnalytics: started with project id " + projectId);
        }
        public static void SetUserId(string userId)
        {
            UserId = userId;
            Console.WriteLine("UnityAnalytics: user id " + userId);
        }
    }
}
