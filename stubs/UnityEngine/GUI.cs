// Plain stand-in for the Unity engine: immediate-mode GUI standing in for the renderer. Each control
// is recorded (kind, text, screen rect) for the host to print; Button and Toggle answer the host's
// click inside their rect, and the first control to take a click uses it up.
using System;

namespace UnityEngine
{
    public class Texture : Object { }

    // A blank placeholder with a name.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public enum ScaleMode { StretchToFill }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }

    public static class GUIUtility
    {
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { return GUI.matrix.InverseMultiplyPoint(screenPoint); }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        private static void Record(string kind, string text, Rect r, Texture image)
        {
            Vector3 min = matrix.MultiplyPoint(new Vector3(r.x, r.y)), max = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height));
            Engine.Drawn.Add(new Drawing { Kind = kind, Text = text, Rect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y), Image = image == null ? null : image.name });
        }

        private static bool TakeClick(Rect r)
        {
            if (Engine.Click == null || !r.Contains(GUIUtility.ScreenToGUIPoint(Engine.Click.Value))) return false;
            Engine.Click = null;
            return true;
        }

        private static Texture Background(GUIStyle style) { return style == null ? null : style.normal.background; }

        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, position, Background(style)); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", text, position, Background(style)); }
        public static void DrawTexture(Rect position, Texture image) { Record("Texture", string.Empty, position, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("Button", text, position, Background(style));
            return TakeClick(position);
        }

        // Answers while a held mouse is inside it.
        public static bool RepeatButton(Rect position, string text, GUIStyle style)
        {
            Record("RepeatButton", text, position, Background(style));
            return Input.GetMouseButton(0) && position.Contains(GUIUtility.ScreenToGUIPoint(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)));
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Record(value ? "Toggle(on)" : "Toggle(off)", text, position, Background(style));
            return TakeClick(position) ? !value : value;
        }
    }
}
