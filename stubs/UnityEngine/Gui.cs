// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, GUIContent): own
// code, written from the calls that src/ makes. Each control drawn in OnGUI is recorded for the frame;
// Button and RepeatButton answer true to the host's click in this frame, the first such control only.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public bool richText;
        public GUIStyleState normal = new GUIStyleState();

        public Vector2 CalcSize(GUIContent content)
        {
            string text = richText ? Regex.Replace(content.text ?? "", "<[^>]*>", "") : content.text ?? "";
            float size = fontSize > 0 ? fontSize : 13;
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = System.Math.Max(longest, line.Length);
            return new Vector2(longest * size * 0.6f, lines.Length * size * 1.2f);
        }
    }

    // One control drawn in the last frame, as the host reads it.
    public class GuiControl
    {
        public string Kind;
        public Rect Rect;
        public string Label;

        public override string ToString() { return Kind + " " + Rect + " " + Label; }
    }

    public static class GUI
    {
        internal static List<GuiControl> drawing = new List<GuiControl>();
        internal static Vector2? click;

        static void Record(string kind, Rect r, string label)
        {
            drawing.Add(new GuiControl { Kind = kind, Rect = r, Label = label });
        }

        static string NameOf(Texture t) { return t == null ? "(none)" : t.name; }

        static bool Clicked(Rect r)
        {
            if (click == null || !r.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Record("Button", position, NameOf(image));
            return Clicked(position);
        }

        /// <summary>
        /// In this stub RepeatButton is true once per host click, like Button; in Unity it stays
        /// true each frame while the mouse is held on it.
        /// </summary>
        public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
        {
            Record("RepeatButton", position, NameOf(image));
            return Clicked(position);
        }

        public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, NameOf(image)); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, NameOf(image)); }
        public static void Label(Rect position, Texture image) { Record("Label", position, NameOf(image)); }
    }
}
