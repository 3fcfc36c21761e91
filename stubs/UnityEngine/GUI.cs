// Engine stand-in (Unity): the immediate-mode GUI, recorded for the host to show and answering the
// host's tap; legacy GUITexture; screen and touch input.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		/// <summary>What OnGUI drew this frame: the kind of item, its rect and its text.</summary>
		public static List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();
		/// <summary>The host's tap of this frame, in GUI coordinates (origin top left).</summary>
		public static Vector2? tap;
		/// <summary>The host's typed text, given to the text field that the tap falls in.</summary>
		public static string typed;
		static Vector2 scroll_offset;

		static Rect record(string kind, Rect r, string text) {
			r = new Rect(r.x + scroll_offset.x, r.y + scroll_offset.y, r.width, r.height);
			drawn.Add((kind, r, text));
			return r;
		}
		static bool tapped(Rect r) {
			if (tap == null || !r.Contains(tap.Value)) return false;
			tap = null;
			return true;
		}

		public static void Box(Rect position, string text) { record("Box", position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { record("Box", position, text); }
		public static bool Button(Rect position, string text) { return tapped(record("Button", position, text)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
		public static void DrawTexture(Rect position, Texture image) { record("Texture", position, image == null ? "" : image.name); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			if (typed != null && tapped(position)) text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			record("TextField", position, text);
			return text;
		}
		/// <summary>A tap inside sets the value under it.</summary>
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue, GUIStyle style) {
			Vector2? at = tap;
			if (tapped(record("Scrollbar", position, null)))
				value = leftValue + (at.Value.x - position.x) / position.width * (rightValue - leftValue);
			value = Math.Clamp(value, leftValue, rightValue - size);
			drawn[drawn.Count - 1] = ("Scrollbar", drawn[drawn.Count - 1].rect, value.ToString("0"));
			return value;
		}
		/// <summary>Items drawn inside are shown where the view puts them.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			record("ScrollView", position, null);
			scroll_offset = new Vector2(position.x - viewRect.x - scrollPosition.x, position.y - viewRect.y - scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() { scroll_offset = new Vector2(0, 0); }
	}

	public enum EventType { Repaint }

	/// <summary>The GUI event OnGUI is called for: here one call a frame, which draws and takes the tap.</summary>
	public class Event {
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object {
		public GUIStyle horizontalScrollbar = new GUIStyle();
	}

	/// <summary>A legacy screen-space texture: its transform position is a fraction of the screen
	/// (origin bottom left), its scale a fraction of the screen's size, plus pixelInset.</summary>
	public class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Rect GetScreenRect() {
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y)); }
	}

	public static class Screen {
		public static int width = 1366;
		public static int height = 730;
	}

	public struct Touch {
		/// <summary>In screen pixels, origin bottom left.</summary>
		public Vector2 position;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
	}
}
