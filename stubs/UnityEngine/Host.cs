// Stand-in for the Unity engine (UnityEngine): a plain replacement so the scripts build and run outside the engine.
// The scene and the engine's frame loop, driven by the host (tests, the example program) through UnityHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>The live scene: game objects in creation order, components in add order.</summary>
    static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Live components of a type on objects active in the hierarchy.</summary>
        internal static IEnumerable<Component> LiveComponents(Type type)
        {
            foreach (var c in Components.ToArray())
                if (!c.m_destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) yield return c;
        }

        /// <summary>The most derived parameterless instance method of that name, private ones too.</summary>
        static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (s_methods.TryGetValue((type, name), out m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            return s_methods[(type, name)] = m;
        }
        internal static bool Has(object target, string name) { return Find(target.GetType(), name) != null; }

        /// <summary>Calls a message; an exception is logged (and kept in UnityHost.Exceptions), as the engine does.</summary>
        internal static void Call(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return;
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { UnityHost.Report(e.InnerException ?? e); }
        }
    }

    /// <summary>The host's side of the engine: frames, input, screen, folders, and the scene's reset.</summary>
    public static class UnityHost
    {
        static readonly List<List<Action<List<Event>>>> s_queue = new List<List<Action<List<Event>>>>();

        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string StreamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets");
        public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityHost", "PersistentData");
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string DeviceUniqueIdentifier { get; set; } =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();

        /// <summary>Levels requested through Application.LoadLevel, in order.</summary>
        public static readonly List<string> LoadedLevels = new List<string>();
        /// <summary>Exceptions thrown by scripts' messages and coroutines (they are logged and the frame goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Every Debug.Log* line (also written to the console).</summary>
        public static event Action<string> Log;

        internal static void WriteLog(string line)
        {
            Console.WriteLine(line);
            Log?.Invoke(line);
        }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            WriteLog("Error: " + e);
        }

        /// <summary>Empties the scene (no OnDestroy) and puts input, GUI, time, level, screen, camera and analytics back.</summary>
        public static void Reset()
        {
            foreach (var c in Scene.Components) c.m_destroyed = true;
            foreach (var go in Scene.Objects) { go.m_destroyed = true; go.transform.m_destroyed = true; }
            Scene.Components.Clear();
            Scene.Objects.Clear();
            Camera.s_main = null;
            s_queue.Clear();
            Input.Reset();
            GUI.Reset();
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            Application.loadedLevelName = "";
            Application.isPlaying = true;
            LoadedLevels.Clear();
            Exceptions.Clear();
            SetScreenSize(1280, 768);
            UnityEngine.Cloud.Analytics.UnityAnalytics.ProjectId = null;
            UnityEngine.Cloud.Analytics.UnityAnalytics.UserId = null;
        }

        public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

        public static void RunFrames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) RunFrame(deltaTime);
        }

        /// <summary>One frame: time, this frame's input, Start (not yet started), Update, coroutines, LateUpdate,
        /// OnGUI once per input event and once for repaint, end-of-frame coroutines; then the frame's input is cleared.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.ClearFrame();
            var events = new List<Event>();
            if (s_queue.Count > 0)
            {
                var now = s_queue[0];
                s_queue.RemoveAt(0);
                foreach (var a in now) a(events);
            }

            var all = new List<MonoBehaviour>();
            foreach (var c in Scene.Components) if (c is MonoBehaviour mb) all.Add(mb);

            foreach (var mb in all)
                if (Runs(mb) && mb.m_awoken && !mb.m_started) { mb.m_started = true; Scene.Call(mb, "Start"); }
            foreach (var mb in all) if (Runs(mb) && mb.m_started) Scene.Call(mb, "Update");
            foreach (var mb in all) StepCoroutines(mb, false);
            foreach (var mb in all) if (Runs(mb) && mb.m_started) Scene.Call(mb, "LateUpdate");

            events.Add(new Event { type = EventType.Repaint });
            foreach (var e in events)
            {
                if (GUI.s_pendingFocus != null) { GUI.s_focused = GUI.s_pendingFocus; GUI.s_pendingFocus = null; }
                Event.current = e;
                foreach (var mb in all)
                {
                    if (!Runs(mb) || !mb.m_started || !Scene.Has(mb, "OnGUI")) continue;
                    GUI.matrix = Matrix4x4.identity;
                    GUI.color = Color.white;
                    GUI.s_owner = mb;
                    GUI.s_controlIndex = 0;
                    GUI.s_nextName = null;
                    Scene.Call(mb, "OnGUI");
                }
            }
            Event.current = null;
            GUI.s_owner = null;
            foreach (var mb in all) StepCoroutines(mb, true);
            Input.ClearFrame();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void StepCoroutines(MonoBehaviour mb, bool endOfFrame)
        {
            if (mb.m_destroyed || !mb.gameObject.activeInHierarchy) return;
            foreach (var co in mb.m_coroutines.ToArray())
            {
                if (co.m_done || co.m_endOfFrame != endOfFrame || (!endOfFrame && co.m_frame == Time.frameCount)) continue;
                try { co.Step(); }
                catch (Exception e) { co.m_done = true; Report(e); }
            }
            mb.m_coroutines.RemoveAll(c => c.m_done);
        }

        static void Queue(int frame, Action<List<Event>> input)
        {
            while (s_queue.Count <= frame) s_queue.Add(new List<Action<List<Event>>>());
            s_queue[frame].Add(input);
        }
        static Vector2 GuiPoint(Vector2 screen) { return new Vector2(screen.x, Screen.height - screen.y); }

        /// <summary>Key down in the next frame (GetKeyDown, a KeyDown event with keyCode), key up in the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            Queue(0, ev => { Input.s_down.Add(key); ev.Add(new Event { type = EventType.KeyDown, keyCode = key }); });
            Queue(1, ev => { ev.Add(new Event { type = EventType.KeyUp, keyCode = key }); });
        }

        /// <summary>One KeyDown event per character (keyCode None) in the next frame.</summary>
        public static void TypeText(string text)
        {
            Queue(0, ev =>
            {
                foreach (char c in text)
                {
                    ev.Add(new Event { type = EventType.KeyDown, character = c });
                }
            });
        }

        /// <summary>Moves the mouse (screen pixels, y up) for the next frame; a MouseDrag event while a button is held.</summary>
        public static void MouseMove(Vector2 screenPos)
        {
            Queue(0, ev =>
            {
                Input.mousePosition = screenPos;
                for (int b = 0; b < 3; b++)
                    if (Input.s_mouseHeld[b]) { ev.Add(new Event { type = EventType.MouseDrag, button = b, mousePosition = GuiPoint(screenPos) }); break; }
            });
        }

        public static void MouseDown(int button, Vector2 screenPos) { Queue(0, ev => ButtonDown(ev, button, screenPos)); }
        public static void MouseUp(int button, Vector2 screenPos) { Queue(0, ev => ButtonUp(ev, button, screenPos)); }
        /// <summary>Press in the next frame, release in the frame after.</summary>
        public static void Click(int button, Vector2 screenPos)
        {
            Queue(0, ev => ButtonDown(ev, button, screenPos));
            Queue(1, ev => ButtonUp(ev, button, screenPos));
        }

        static void ButtonDown(List<Event> ev, int button, Vector2 pos)
        {
            Input.mousePosition = pos;
            Input.s_mouseDown[button] = true;
            Input.s_mouseHeld[button] = true;
            ev.Add(new Event { type = EventType.MouseDown, button = button, mousePosition = GuiPoint(pos) });
        }
        static void ButtonUp(List<Event> ev, int button, Vector2 pos)
        {
            Input.mousePosition = pos;
            Input.s_mouseHeld[button] = false;
            ev.Add(new Event { type = EventType.MouseUp, button = button, mousePosition = GuiPoint(pos) });
        }
    }
}
