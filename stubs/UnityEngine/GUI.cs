// Stand-in for the game engine's immediate-mode GUI, not the engine itself. Nothing is laid out or
// rendered: each control drawn adds a line to the frame's screen, and the frame's input line
// clicks, hovers or types into the controls (see Engine.Frame).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public enum EventType { Repaint }
  public enum FocusType { Passive }
  public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

  public class GUIContent {
    public string text, tooltip;
    public Texture image;

    public static GUIContent none { get { return new GUIContent(); } }

    public GUIContent() { }
    public GUIContent(string text) { this.text = text; }
    public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
  }

  public class GUIStyleState {
    public Texture2D background;
  }

  public class RectOffset {
    public int left, right;
  }

  public class GUIStyle {
    public string name = string.Empty;
    public float fixedWidth, fixedHeight;
    public RectOffset padding = new RectOffset();
    public GUIStyleState normal = new GUIStyleState();

    public static GUIStyle none { get { return new GUIStyle(); } }

    public GUIStyle() { }

    public GUIStyle(GUIStyle other) {
      name = other.name;
      fixedWidth = other.fixedWidth;
      fixedHeight = other.fixedHeight;
      padding = new RectOffset { left = other.padding.left, right = other.padding.right };
      normal = new GUIStyleState { background = other.normal.background };
    }

    public void Draw(Rect position, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) {
      // This adds a line to the screen instead of painting, showing only the style's name and
      // whether the control is active or hovered.
      GUI.screen.Add("(" + name + (isActive ? ": full" : isHover ? ": part" : ": empty") + ")");
    }

    /// <summary>
    /// This returns fixedHeight whatever the content and width, where Unity measures the content
    /// when fixedHeight is 0.
    /// </summary>
    public float CalcHeight(GUIContent content, float width) { return fixedHeight; }
  }

  public class GUISkin : Object { }

  public class GUILayoutOption { }

  public class Event {
    public static readonly Event current = new Event();
    /// <summary>
    /// The type is always Repaint here; Unity also passes layout, mouse and keyboard events.
    /// </summary>
    public EventType type = EventType.Repaint;
    public Vector2 mousePosition;
  }

  public static class Screen {
    /// <summary>
    /// The size is a fixed 800 by 600, where Unity reports the window's real size.
    /// </summary>
    public const int width = 800, height = 600;
  }

  public static class GUIUtility {
    internal static int controlIds;
    public static int GetControlID(FocusType focus) { return ++controlIds; }
  }

  public static class GUI {
    public delegate void WindowFunction(int id);
    public static GUISkin skin;
    public static bool enabled = true;
    public static string tooltip = string.Empty;
    internal static List<string> screen = new List<string>();
    internal static string input = string.Empty;
    internal static int typeInto, fields;

    // Prints a control, hovers it or tells whether the input clicks it: the input names a control
    // by its text, tooltip, picture or style name.
    // A control is printed as it stands after the click: a toggle gives its state after it.
    internal static bool Draw(GUIContent content, GUIStyle style, string before, string after, bool clickable, string beforeOnClick = null) {
      var label = !string.IsNullOrEmpty(content.text) ? content.text : content.image?.name;
      if (string.IsNullOrEmpty(label) && clickable)
        label = string.IsNullOrEmpty(content.tooltip) ? style?.name : content.tooltip;
      var hover = input.StartsWith("?");
      var line = hover ? input.Substring(1) : input;
      var named = line != "" && new[] { label, content.text, content.tooltip, style?.name }
        .Any(n => n != null && string.Equals(n.Replace('\n', ' '), line, StringComparison.OrdinalIgnoreCase));
      var clicked = named && !hover && clickable && enabled;
      if (!string.IsNullOrEmpty(label))
        screen.Add((clicked ? beforeOnClick ?? before : before) + label + after + (clickable && !enabled ? " (disabled)" : ""));
      if (named && hover) {
        tooltip = content.tooltip ?? string.Empty;
        input = string.Empty;
      }
      if (clicked)
        input = string.Empty;
      return clicked;
    }

    internal static string Field(string value, bool password) {
      if (enabled && fields++ == typeInto)
        value = input.Substring(1);
      screen.Add("[_" + (password ? new string('*', value.Length) : value) + "_]");
      return value;
    }

    /// <summary>
    /// This returns true when the frame's input line names the control, not on a mouse click; the
    /// position is ignored.
    /// </summary>
    public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Draw(content, style, "[", "]", true); }
    public static void Label(Rect position, string text, GUIStyle style) { Draw(new GUIContent(text), style, "", "", false); }
    public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) { screen.Add("<" + image.name + ">"); }
    public static void BeginGroup(Rect position) { }
    public static void EndGroup() { }
    public static void BringWindowToFront(int windowId) { }
    public static void FocusWindow(int windowId) { }
  }

  public static class GUILayout {
    /// <summary>
    /// These layout options are null and ignored, and nothing is measured or placed.
    /// </summary>
    public static GUILayoutOption Width(float width) { return null; }
    public static GUILayoutOption Height(float height) { return null; }
    public static GUILayoutOption MaxWidth(float width) { return null; }
    public static GUILayoutOption MaxHeight(float height) { return null; }
    public static GUILayoutOption ExpandWidth(bool expand) { return null; }
    public static GUILayoutOption ExpandHeight(bool expand) { return null; }

    public static void Space(float pixels) { }
    public static void FlexibleSpace() { }
    public static void BeginArea(Rect screenRect, GUIStyle style = null) { }
    public static void EndArea() { }
    public static void BeginHorizontal(params GUILayoutOption[] options) { }
    public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { Background(style); }
    public static void EndHorizontal() { }
    public static void BeginVertical(params GUILayoutOption[] options) { }
    public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { Background(style); }
    public static void EndVertical() { }
    public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style = null) { return scrollPosition; }
    public static void EndScrollView() { }

    private static void Background(GUIStyle style) {
      if (style.normal.background != null)
        GUI.screen.Add("<" + style.normal.background.name + ">");
    }

    public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string title) {
      GUI.screen.Add("== " + title + " ==");
      var wasEnabled = GUI.enabled;
      GUI.enabled = true;
      func(id);
      GUI.enabled = wasEnabled;
      return screenRect;
    }

    public static bool Button(string text, params GUILayoutOption[] options) { return Button(new GUIContent(text), null, options); }
    public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(new GUIContent(text), style, options); }
    public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return Button(new GUIContent { image = image }, style, options); }
    public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Draw(content, style, "[", "]", true); }

    public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return Toggle(value, new GUIContent(text), style, options); }
    public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options) {
      return GUI.Draw(content, style, value ? "[x] " : "[ ] ", "", true, value ? "[ ] " : "[x] ") ? !value : value;
    }

    public static void Label(string text, params GUILayoutOption[] options) { Label(new GUIContent(text), null, options); }
    public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(new GUIContent(text), style, options); }
    public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Draw(content, style, "", "", false); }
    /// <summary>
    /// A box is drawn as a plain label in this stub.
    /// </summary>
    public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { Label(new GUIContent(text), style, options); }
    public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { Label(content, style, options); }

    public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text, false); }
    public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return GUI.Field(password, true); }
  }

  public static class GUILayoutUtility {
    /// <summary>
    /// This always returns an empty Rect, where Unity returns the space reserved in the layout.
    /// </summary>
    public static Rect GetRect(GUIContent content, GUIStyle style) { return new Rect(); }
    public static Rect GetRect(float width, float height) { return new Rect(); }
    public static Rect GetLastRect() { return new Rect(); }
  }
}
