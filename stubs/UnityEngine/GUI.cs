// Stand-in for the Unity engine: immediate-mode GUI (debug screens). Nothing is shown: buttons are never
// pressed, sliders and toggles return the value they are given.
namespace UnityEngine
{
    public class GUIContent
    {
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public string text { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { normal = new GUIStyleState(); }
        public GUIStyleState normal { get; set; }
    }

    public sealed class GUILayoutOption { }

    public class GUI
    {
        /// <summary>
        /// Always false in this stub; Unity returns true when the user clicks the button.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
    }

    public class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        /// <summary>
        /// Returns value unchanged here; Unity returns the flipped value on a click.
        /// </summary>
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
    }
}
