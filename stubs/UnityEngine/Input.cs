// Stand-in for the Unity engine (UnityEngine): a plain replacement so the scripts build and run outside the engine.
// Input (fed by UnityHost each frame), key codes, the screen and the orthographic camera.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>This frame's input, as applied by UnityHost.RunFrame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        internal static readonly bool[] s_mouseDown = new bool[3], s_mouseHeld = new bool[3];

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_mouseDown[button]; }
        /// <summary>Screen pixels, origin bottom-left.</summary>
        public static Vector3 mousePosition { get; internal set; }

        internal static void ClearFrame()
        {
            s_down.Clear();
            for (int i = 0; i < 3; i++) s_mouseDown[i] = false;
        }
        internal static void Reset()
        {
            ClearFrame();
            for (int i = 0; i < 3; i++) s_mouseHeld[i] = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 768;
    }

    /// <summary>Orthographic camera. Unless set, orthographicSize is half the screen height, so at the origin
    /// one world unit is one pixel and the screen centre is the world origin.</summary>
    public class Camera : Behaviour
    {
        internal static Camera s_main;
        float? m_size;

        public float orthographicSize { get { return m_size ?? Screen.height / 2f; } set { m_size = value; } }

        /// <summary>The first camera added, or else a new "Main Camera" object at the origin.</summary>
        public static Camera main
        {
            get
            {
                if (!s_main) s_main = new GameObject("Main Camera").AddComponent<Camera>();
                return s_main;
            }
        }

        /// <summary>Screen pixels (bottom-left origin) to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfH = orthographicSize, halfW = halfH * Screen.width / Screen.height;
            var local = new Vector3((p.x / Screen.width * 2 - 1) * halfW, (p.y / Screen.height * 2 - 1) * halfH, p.z);
            return transform.position + transform.rotation * local;
        }
    }
}
