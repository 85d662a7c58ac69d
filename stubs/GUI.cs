// Stand-in for Unity's immediate-mode GUI: no pixels. Each control is recorded (kind, text,
// tooltip, texture, absolute rect, alpha) for the host's screen; the host's click is seen by the
// next frame's controls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle();
    }

    public class GUIContent
    {
        public string text = "", tooltip = "";
        public Texture image;

        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
    }

    public static class GUI
    {
        static GUISkin defaultSkin = new GUISkin(), current;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static List<DrawnControl> drawn = new List<DrawnControl>();
        internal static List<DrawnControl> lastDrawn = new List<DrawnControl>();
        internal static Vector2 mouse = new Vector2(-1, -1);
        internal static Vector2? click;

        public static GUISkin skin
        {
            get => current;
            set => current = value ? value : defaultSkin;
        }

        public static Color color { get; set; }
        public static string tooltip { get; set; }

        internal static void Reset()
        {
            defaultSkin = new GUISkin();
            lastDrawn = new List<DrawnControl>();
            mouse = new Vector2(-1, -1);
            click = null;
        }

        internal static void BeginFrame() => drawn = new List<DrawnControl>();

        internal static void BeginOnGUI()
        {
            current = defaultSkin;
            color = Color.white;
            tooltip = "";
            groups.Clear();
        }

        internal static void EndFrame()
        {
            lastDrawn = drawn;
            click = null;
        }

        static Rect Absolute(Rect r)
        {
            Vector2 offset = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
            return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
        }

        // Records a control; a Button or Toggle that holds the click takes it and returns true.
        static bool Control(string kind, Rect position, string text, string tip, Texture image)
        {
            Rect r = Absolute(position);
            drawn.Add(new DrawnControl { kind = kind, text = text, tooltip = tip, texture = image ? image.name : null, rect = r, alpha = color.a });
            if (!string.IsNullOrEmpty(tip) && r.Contains(mouse)) tooltip = tip;
            if ((kind == "Button" || kind == "Toggle") && click is Vector2 c && r.Contains(c))
            {
                click = null;
                return true;
            }
            return false;
        }

        public static bool Button(Rect position, string text) => Control("Button", position, text, "", null);
        public static bool Button(Rect position, GUIContent content) => Control("Button", position, content.text, content.tooltip, content.image);
        public static bool Toggle(Rect position, bool value, GUIContent content) => Control("Toggle", position, content.text, content.tooltip, content.image) ? !value : value;
        public static void Label(Rect position, string text) => Control("Label", position, text, "", null);
        public static void Box(Rect position, string text) => Control("Box", position, text, "", null);
        public static void DrawTexture(Rect position, Texture image) => Control("Texture", position, "", "", image);

        public static void BeginGroup(Rect position)
        {
            Rect r = Absolute(position);
            groups.Push(new Vector2(r.x, r.y));
        }

        public static void EndGroup() => groups.Pop();
    }
}
