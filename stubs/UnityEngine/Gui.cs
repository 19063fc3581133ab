// Stand-in for Unity's immediate-mode GUI (the engine isn't available here): GUI, GUIStyle, GUISkin,
// GUIContent, GUILayout, GUILayoutUtility, GUIUtility, Event and TouchScreenKeyboard. Nothing is
// drawn: every control is recorded with its clipped screen rect (Engine.Gui), buttons take the
// host's clicks and text fields the host's typing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		internal string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;
		public RectOffset overflow = new RectOffset(0, 0, 0, 0);
		internal RectOffset padding = new RectOffset(0, 0, 0, 0);
		public Vector2 contentOffset;

		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		// Height of the text laid out in the given width: glyphs are taken as half the font size wide,
		// lines as 1.2 times it tall; with wordWrap, words that don't fit go to the next line.
		internal float CalcHeight(GUIContent content, float width)
		{
			int size = fontSize > 0 ? fontSize : 13;
			float glyph = size * 0.5f, avail = width - padding.horizontal;
			int lines = 0;
			foreach (string para in (content.text ?? "").Split('\n'))
			{
				lines++;
				if (!wordWrap) continue;
				float x = 0;
				foreach (string word in para.Split(' '))
				{
					float ww = word.Length * glyph;
					if (x > 0 && x + glyph + ww > avail) { lines++; x = ww; }
					else x += (x > 0 ? glyph : 0) + ww;
					while (x > avail && avail > glyph) { lines++; x -= avail; }
				}
			}
			return lines * size * 1.2f + padding.vertical;
		}
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle { name = "box", alignment = TextAnchor.UpperCenter, wordWrap = true, padding = new RectOffset(4, 4, 4, 4) };
		public GUIStyle label = new GUIStyle { name = "label", wordWrap = true, padding = new RectOffset(3, 3, 3, 3), normal = new GUIStyleState { textColor = Color.white } };
		public GUIStyle button = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter, padding = new RectOffset(6, 6, 3, 3), normal = new GUIStyleState { textColor = Color.white } };
		public GUIStyle textField = new GUIStyle { name = "textfield", padding = new RectOffset(3, 3, 3, 3), normal = new GUIStyleState { textColor = Color.white } };
		internal GUIStyle textArea = new GUIStyle { name = "textarea", wordWrap = true, padding = new RectOffset(3, 3, 3, 3), normal = new GUIStyleState { textColor = Color.white } };
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
		public GUIStyle verticalScrollbarThumb = new GUIStyle { name = "verticalscrollbarthumb" };

		internal GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = new[] { box, label, button, textField, textArea, verticalScrollbar, verticalScrollbarThumb }
				.FirstOrDefault(x => string.Equals(x.name, styleName, StringComparison.OrdinalIgnoreCase));
			if (s == null) { Debug.LogWarning("Unable to find style '" + styleName + "' in skin"); return new GUIStyle(); }
			return s;
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7,
		keyUp = 5
	}

	public class Event
	{
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
		public static Event current { get; internal set; }
	}

	public sealed class GUILayoutOption
	{
		internal float width;
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
	}

	public static class GUILayoutUtility
	{
		// The rect the content needs: the given (or fixed) width, and the height of the wrapped text.
		public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			// The rect always starts at x and y of 0 and takes no space in any layout, unlike
			// Unity, which places it in the current layout group. The last option's width wins,
			// and with no option and no fixedWidth the width is 0.
			float w = style.fixedWidth;
			foreach (GUILayoutOption o in options) w = o.width;
			return new Rect(0, 0, w, style.fixedHeight > 0 ? style.fixedHeight : style.CalcHeight(content, w));
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Vector3 p = GUI.ToScreen(new Rect(pivot.x, pivot.y, 0, 0)).position;
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class GUI
	{
		static GUISkin defaultSkin, currentSkin;
		public static GUISkin skin
		{
			get { return currentSkin ?? (currentSkin = defaultSkin ?? (defaultSkin = new GUISkin())); }
			set { currentSkin = value; }
		}
		/// <summary>
		/// GUI.color is kept but nothing here reads it, so it tints no recorded control, unlike
		/// Unity.
		/// </summary>
		public static Color color = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		struct Clip { public Vector2 origin; public Rect rect; }
		static readonly Stack<Clip> clips = new Stack<Clip>();
		static Clip clip;
		internal static MonoBehaviour owner;
		static int controlIndex;

		// Before each script's OnGUI: default skin, color, enabled, matrix, no groups.
		internal static void BeginOnGUI(MonoBehaviour script)
		{
			owner = script;
			controlIndex = 0;
			currentSkin = null;
			color = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
			depth = script.guiDepth;
			clips.Clear();
			clip = new Clip { origin = Vector2.zero, rect = new Rect(0, 0, Screen.width, Screen.height) };
		}
		internal static void EndOnGUI() { owner.guiDepth = depth; owner = null; }
		internal static void ResetAll() { defaultSkin = currentSkin = null; focus = null; }

		internal static Rect ToScreen(Rect r) { return new Rect(r.x + clip.origin.x, r.y + clip.origin.y, r.width, r.height); }
		static Rect Intersect(Rect a, Rect b)
		{
			float x1 = Math.Max(a.x, b.x), y1 = Math.Max(a.y, b.y), x2 = Math.Min(a.xMax, b.xMax), y2 = Math.Min(a.yMax, b.yMax);
			return new Rect(x1, y1, Math.Max(0, x2 - x1), Math.Max(0, y2 - y1));
		}

		// Records the control and returns its clipped screen rect.
		static Rect Record(string kind, Rect position, string text, Texture texture)
		{
			Rect r = Intersect(ToScreen(position), clip.rect);
			if (r.width > 0 && r.height > 0)
				Engine.Gui.Add(new Engine.GuiItem
				{
					Kind = kind, Rect = r, Text = text, Texture = texture != null ? texture.name : null,
					Angle = (float)Math.Round(Math.Atan2(matrix.m10, matrix.m00) * Mathf.Rad2Deg, 2)
				});
			return r;
		}

		static Texture Background(GUIStyle style) { return style != null ? style.normal.background : null; }

		// Mouse pressed this frame inside r (and not taken by an earlier control).
		static bool TakePress(Rect r)
		{
			if (!enabled || Engine.pressTaken || !Input.GetMouseButtonDown(0) || !r.Contains(Engine.GuiMouse)) return false;
			Engine.pressTaken = true;
			return true;
		}

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, Background(style)); }
		public static void Label(Rect position, Texture image) { Record("Label", position, null, image); }

		public static void Box(Rect position, string text) { Record("Box", position, text, Background(skin.box)); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		/// <summary>
		/// Only ScaleToFit changes the recorded rect. ScaleAndCrop records the whole position, as
		/// StretchToFill does, unlike Unity, which scales the image to fill that rect and crops the
		/// overflow.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (image == null) return;
			if (scaleMode == ScaleMode.ScaleToFit && image.width > 0 && image.height > 0)
			{
				float k = Math.Min(position.width / image.width, position.height / image.height);
				float w = image.width * k, h = image.height * k;
				position = new Rect(position.x + (position.width - w) / 2, position.y + (position.height - h) / 2, w, h);
			}
			Record("DrawTexture", position, null, image);
		}

		// True on the frame the mouse is released inside the button it was pressed in.
		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
		static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Rect r = Record("Button", position, content.text, content.image ?? Background(style));
			TakePress(r);
			if (!enabled || Engine.clickTaken || !Input.GetMouseButtonUp(0) || !r.Contains(Engine.GuiMouse) || !r.Contains(Engine.GuiPressedAt)) return false;
			Engine.clickTaken = true;
			return true;
		}

		// Keyboard focus: the text control (script, call order) clicked last.
		static Tuple<MonoBehaviour, int> focus;
		/// <summary>
		/// Typed text is always appended at the end, and Backspace drops the last character. There
		/// is no cursor, selection or other editing key, unlike Unity's text fields, which edit at
		/// the cursor.
		/// </summary>
		static string TextControl(string kind, Rect position, string text, GUIStyle style)
		{
			var id = Tuple.Create(owner, controlIndex++);
			Rect vis = Intersect(ToScreen(position), clip.rect);
			if (TakePress(vis)) focus = id;
			else if (Input.GetMouseButtonDown(0) && id.Equals(focus)) focus = null;
			if (enabled && id.Equals(focus) && Engine.typed != null)
			{
				text = (text ?? "") + Engine.typed;
				Engine.typed = null;
			}
			if (enabled && id.Equals(focus) && Input.GetKeyDown(KeyCode.Backspace) && !string.IsNullOrEmpty(text))
				text = text.Substring(0, text.Length - 1);
			Record(kind, position, text, Background(style));
			return text;
		}
		public static string TextField(Rect position, string text, GUIStyle style) { return TextControl("TextField", position, text, style); }
		public static string TextArea(Rect position, string text) { return TextControl("TextArea", position, text, skin.textArea); }

		public static void BeginGroup(Rect position)
		{
			clips.Push(clip);
			Rect s = ToScreen(position);
			clip = new Clip { origin = s.position, rect = Intersect(s, clip.rect) };
		}
		public static void EndGroup() { clip = clips.Pop(); }

		// The view's content is offset by the scroll position and clipped to the view; the mouse wheel
		// over the view scrolls it (20 pixels a tenth of a notch).
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// No scrollbars are recorded and scrollPosition.x never changes, unlike Unity, which
			// shows scrollbars when viewRect is larger than position and scrolls both ways.
			Rect s = ToScreen(position);
			Rect vis = Intersect(s, clip.rect);
			if (Engine.scroll != 0 && vis.Contains(Engine.GuiMouse))
				scrollPosition.y = Mathf.Clamp(scrollPosition.y - Engine.scroll * 200, 0, Math.Max(0, viewRect.height - position.height));
			clips.Push(clip);
			clip = new Clip { origin = s.position - scrollPosition, rect = vis };
			return scrollPosition;
		}
		public static void EndScrollView() { clip = clips.Pop(); }
	}

	public enum TouchScreenKeyboardType { NumbersAndPunctuation }

	// The on-screen keyboard: the host's typing goes into the last one opened while it is active;
	// Return closes it as done.
	public class TouchScreenKeyboard
	{
		public string text;
		public bool active;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard { text = text ?? "", active = true };
			Engine.keyboards.Add(k);
			return k;
		}
	}
}
