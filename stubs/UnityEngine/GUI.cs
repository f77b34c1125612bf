// Stand-in of Unity's immediate-mode GUI: skin and styles, labels, boxes, textures, buttons with press
// routing, a text field with focus and typed text, groups and scroll views, and a record of the texts
// that a frame drew (GUI.Drawn) for the host's "screen" command.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyleState { public Texture2D background; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public RectOffset border = new RectOffset(), margin = new RectOffset(), padding = new RectOffset();
    }
    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        /// <summary>The texts the last frame drew, with their screen rects, in drawing order.</summary>
        public static readonly List<(string text, Rect rect)> Drawn = new List<(string, Rect)>();

        static readonly Stack<(Vector2 offset, Rect clip)> stack = new Stack<(Vector2, Rect)>();
        static Vector2 offset;
        static Rect clip;
        static bool pressPending;
        static Vector2 press;
        static string focus;
        static bool focusTaken, typedUsed;

        internal static void ResetFocus() => focus = null;
        internal static void BeginFrame()
        {
            Drawn.Clear();
            stack.Clear();
            offset = Vector2.zero;
            clip = new Rect(0, 0, Screen.width, Screen.height);
            pressPending = Input.GetKeyDown(KeyCode.Mouse0);
            press = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            focusTaken = typedUsed = false;
        }
        internal static void EndFrame()
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) && !focusTaken) focus = null;
        }

        static Rect ToScreen(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
        static Rect Intersect(Rect a, Rect b)
        {
            float x0 = Mathf.Max(a.x, b.x), y0 = Mathf.Max(a.y, b.y);
            float x1 = Mathf.Min(a.x + a.width, b.x + b.width), y1 = Mathf.Min(a.y + a.height, b.y + b.height);
            return new Rect(x0, y0, Mathf.Max(0, x1 - x0), Mathf.Max(0, y1 - y0));
        }
        static bool Visible(Rect s)
        {
            Rect i = Intersect(s, clip);
            return i.width > 0 && i.height > 0;
        }
        static void Record(string text, Rect r)
        {
            Rect s = ToScreen(r);
            if (!string.IsNullOrEmpty(text) && color.a > 0 && Visible(s)) Drawn.Add((text, s));
        }
        static bool TakePress(Rect r)
        {
            Rect s = ToScreen(r);
            if (!pressPending || !s.Contains(press) || !clip.Contains(press)) return false;
            pressPending = false;
            return true;
        }

        public static void Label(Rect position, string text) => Record(text, position);
        public static void Box(Rect position, string text) => Record(text, position);
        /// <summary>
        /// Draws nothing in this stub, where Unity draws the texture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static bool Button(Rect position, string text)
        {
            Record(text, position);
            return TakePress(position);
        }
        public static string TextField(Rect position, string text)
        {
            string key = ToScreen(position).ToString();
            text = text ?? "";
            if (TakePress(position)) { focus = key; focusTaken = true; }
            if (focus == key && !typedUsed)
            {
                typedUsed = true;
                foreach (char c in Input.inputString)
                    text = c == '\b' ? (text.Length > 0 ? text.Substring(0, text.Length - 1) : text) : text + c;
            }
            Record(text, position);
            return text;
        }
        /// <summary>
        /// Returns the value unchanged in this stub, whereas Unity's slider changes it when
        /// dragged.
        /// </summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;

        public static void BeginGroup(Rect position)
        {
            stack.Push((offset, clip));
            clip = Intersect(clip, ToScreen(position));
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }
        public static void EndGroup() { (offset, clip) = stack.Pop(); }
        /// <summary>
        /// No scrollbars or wheel input here: the scroll position comes back as passed in, while
        /// Unity returns it moved by the user.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            BeginGroup(position);
            offset = offset - scrollPosition;
            return scrollPosition;
        }
        public static void EndScrollView() => EndGroup();
    }
}
