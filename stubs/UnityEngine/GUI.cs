// Stand-in for the Unity engine: immediate-mode GUI that records each frame's calls instead of
// drawing them. Buttons answer the host's clicks, text fields its typing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUIRecord
    {
        public string kind, text, style;
        public Rect rect;
        public Color color;
        public int depth;
        public float rotation, alpha;
        public bool enabled;

        public override string ToString()
        {
            return string.Format("{0} \"{1}\" {2} depth {3} alpha {4:F2}{5}{6}", kind, text, rect, depth, alpha,
                rotation != 0 ? string.Format(" rotated {0:F1}", rotation) : "", enabled ? "" : " disabled");
        }
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static int depth;
        public static bool enabled = true;
        public static Color color = Color.white, contentColor = Color.white;
        internal static float rotation;
        internal static string pendingClick, pendingText;
        static readonly Stack<Rect> groups = new Stack<Rect>();
        static List<GUIRecord> current = new List<GUIRecord>();

        // The last frame's calls, in call order.
        public static List<GUIRecord> record { get; private set; } = new List<GUIRecord>();

        internal static void Reset() { record = new List<GUIRecord>(); current = new List<GUIRecord>(); pendingClick = pendingText = null; BeginCall(); }
        internal static void BeginFrame() { current = new List<GUIRecord>(); }
        internal static void EndFrame() { record = current; }

        internal static void BeginCall()
        {
            skin = null; depth = 0; enabled = true; color = Color.white; contentColor = Color.white; rotation = 0;
            groups.Clear();
        }

        static void Add(string kind, Rect r, string text, string style)
        {
            Rect g = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, 0, 0);
            current.Add(new GUIRecord
            {
                kind = kind, text = text, style = style, depth = depth, rotation = rotation, alpha = color.a, color = contentColor, enabled = enabled,
                rect = new Rect(g.x + r.x, g.y + r.y, r.width, r.height)
            });
        }

        public static void BeginGroup(Rect position)
        {
            Rect g = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, 0, 0);
            groups.Push(new Rect(g.x + position.x, g.y + position.y, position.width, position.height));
        }

        public static void EndGroup() { groups.Pop(); }

        public static bool Button(Rect position, string text, string style)
        {
            Add("Button", position, text, style);
            // A click is matched by the button's text alone and goes to the first enabled button
            // with that text in the frame, whereas Unity tests the mouse position against the
            // button's rectangle.
            if (!enabled || pendingClick != text) return false;
            pendingClick = null;
            return true;
        }

        public static void Label(Rect position, string text) { Add("Label", position, text, null); }
        public static void Label(Rect position, string text, string style) { Add("Label", position, text, style); }
        public static void Label(Rect position, Texture image, string style) { Add("Image", position, image?.name, style); }
        public static void DrawTexture(Rect position, Texture image) { Add("Texture", position, image?.name, null); }

        public static string TextField(Rect position, string text)
        {
            if (enabled && pendingText != null) { text = pendingText; pendingText = null; }
            Add("TextField", position, text, null);
            return text;
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The pivot is ignored and the angle only adds to the rotation noted on later records,
        /// whereas Unity rotates GUI.matrix around the pivot point.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.rotation += angle; }
    }
}
