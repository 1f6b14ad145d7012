// Stand-in for Unity's IMGUI and uGUI Text (not Unity). Nothing is drawn: each call is recorded in
// Host.Screen, and a tapped point makes the first button drawn under it (through GUI.matrix) return true.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        /// <summary>
        /// Only translation and scale are applied, so a rotated GUI.matrix would not place rects as
        /// Unity does.
        /// </summary>
        static Rect OnScreen(Rect r) => new Rect(matrix.translation.x + r.x * matrix.scale.x, matrix.translation.y + r.y * matrix.scale.y,
            r.width * matrix.scale.x, r.height * matrix.scale.y);
        static void Record(string kind, string label, Rect r) => Host.Screen.Add(new Host.Drawing { kind = kind, label = label, rect = OnScreen(r) });

        public static bool Button(Rect position, string text) => Button(position, text, null);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image ? image.name : "", style);
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var background = style?.normal.background;
            Record(style == null || style.name == "" ? "button" : style.name + " button", text != "" || !background ? text : background.name, position);
            if (Host.tap == null || !OnScreen(position).Contains(Host.tap.Value)) return false;
            Host.tap = null;
            return true;
        }
        public static void DrawTexture(Rect position, Texture image) => Record("picture", image ? image.name : "", position);
        /// <summary>
        /// The style argument is ignored; Unity draws the label with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Record("label", text, position);
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    [Serializable]
    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
    }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
