// Stand-in for the Unity engine (UnityEngine): a plain replacement so the scripts build and run outside the engine.
// Immediate-mode GUI: events, colour and matrix, text fields with keyboard focus, horizontal sliders.
namespace UnityEngine
{
    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Used }

    /// <summary>The event OnGUI is handling; mousePosition is in GUI space (pixels, y down from the top-left).</summary>
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type;
        public KeyCode keyCode;
        public char character;
        public Vector2 mousePosition;
        public int button;
        public void Use() { type = EventType.Used; }
    }

    public class GUIStyle
    {
        public string name = "";
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
        public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
    }

    public static class GUI
    {
        internal static string s_nextName, s_focused, s_pendingFocus;
        internal static object s_owner; // the behaviour whose OnGUI runs
        internal static int s_controlIndex;
        static object s_hotOwner;
        static int s_hotControl = -1;

        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void SetNextControlName(string name) { s_nextName = name; }
        /// <summary>Takes effect from the next event.</summary>
        public static void FocusControl(string name) { s_pendingFocus = name; }

        static string TakeName()
        {
            s_controlIndex++;
            string n = s_nextName;
            s_nextName = null;
            return n;
        }

        /// <summary>The mouse position of the current event, mapped into this GUI.matrix's space.</summary>
        static Vector2 MouseInGuiSpace(Event e)
        {
            return matrix.inverse.MultiplyPoint3x4(new Vector3(e.mousePosition.x, e.mousePosition.y, 0));
        }

        /// <summary>While focused, typed characters are appended (up to maxLength) and Backspace removes the last one.
        /// A mouse press inside the field focuses it.</summary>
        public static string TextField(Rect position, string text, int maxLength)
        {
            string name = TakeName();
            text = text ?? "";
            Event e = Event.current;
            if (e != null && name != null)
            {
                if (e.type == EventType.MouseDown && position.Contains(MouseInGuiSpace(e))) { s_focused = name; e.Use(); }
                else if (e.type == EventType.KeyDown && s_focused == name)
                {
                    if (e.keyCode == KeyCode.Backspace) { if (text.Length > 0) text = text.Substring(0, text.Length - 1); e.Use(); }
                    else if (e.character != '\0' && !char.IsControl(e.character))
                    {
                        if (maxLength <= 0 || text.Length < maxLength) text += e.character;
                        e.Use();
                    }
                }
            }
            return maxLength > 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        /// <summary>A press in the rect (through GUI.matrix) takes the value under the mouse, and so does a drag while
        /// that press is held.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            TakeName();
            Event e = Event.current;
            if (e != null)
            {
                bool hot = s_hotOwner == s_owner && s_hotControl == s_controlIndex;
                Vector2 p = MouseInGuiSpace(e);
                if (e.type == EventType.MouseDown && position.Contains(p)) { s_hotOwner = s_owner; s_hotControl = s_controlIndex; hot = true; }
                else if (e.type == EventType.MouseUp && hot) { s_hotOwner = null; s_hotControl = -1; e.Use(); return value; }
                if (hot && (e.type == EventType.MouseDown || e.type == EventType.MouseDrag))
                {
                    float t = position.width <= 0 ? 0 : Mathf.Clamp01((p.x - position.x) / position.width);
                    value = leftValue + t * (rightValue - leftValue);
                    e.Use();
                }
            }
            return value;
        }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            return HorizontalSlider(position, value, leftValue, rightValue);
        }

        internal static void Reset()
        {
            s_nextName = s_focused = s_pendingFocus = null;
            s_hotOwner = null; s_hotControl = -1;
            color = Color.white; matrix = Matrix4x4.identity;
            Event.current = null;
        }
    }
}
