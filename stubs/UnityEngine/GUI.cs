// Stand-in for Unity's immediate-mode GUI and its GUIText/GUITexture elements (Unity itself is not available here).
// Nothing is rendered: what is drawn is kept in Host.Drawn so the host can read the screen, buttons take clicks in
// GUI coordinates (origin top left, through groups and scroll views), and text sizes are estimated from fontSize.
using System.Collections.Generic;

namespace UnityEngine {

	public class GUIContent {
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public string name = "";
		public GUIStyle() {}
		/// <summary>
		/// This stub estimates the size from character counts and ignores the font, while Unity
		/// measures the glyphs.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) { return TextSize(content.text, fontSize); }
		internal static Vector2 TextSize(string text, int fontSize) {
			float size = fontSize > 0 ? fontSize : 13, widest = 0;
			string[] lines = (text ?? "").Split('\n');
			foreach (string line in lines) {
				float w = 0;
				foreach (char c in line) w += c > 0x2E80 ? size : size * 0.55f;
				widest = Mathf.Max(widest, w);
			}
			return new Vector2(widest + 6, lines.Length * size * 1.25f + 4);
		}
	}

	public class GUISkin : ScriptableObject {
		public Font font;
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
		public List<GUIStyle> customStyles = new List<GUIStyle>();
		public GUIStyle GetStyle(string styleName) {
			GUIStyle s = customStyles.Find(x => x.name == styleName);
			if (s == null) customStyles.Add(s = new GUIStyle { name = styleName });
			return s;
		}
	}

	// the host calls OnGUI once a frame, so each call is that frame's repaint event
	public enum EventType { Repaint }
	public class Event {
		public static readonly Event current = new Event();
		/// <summary>
		/// In this stub the type is always Repaint, while Unity also passes Layout and input events
		/// through OnGUI.
		/// </summary>
		public EventType type { get { return EventType.Repaint; } }
	}

	public static class GUI {
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;
		static readonly Stack<Rect> areas = new Stack<Rect>();
		static readonly Dictionary<int, Rect> scrollTargets = new Dictionary<int, Rect>();
		static int scrollViews;
		static Rect area;

		public static GUISkin skin { get { return current; } set { current = value ?? defaultSkin; } }

		internal static void Reset() { current = defaultSkin; areas.Clear(); area = new Rect(0, 0, Screen.width, Screen.height); }
		internal static void NextFrame() { scrollViews = 0; }

		static Rect Absolute(Rect r) { return new Rect(area.x + r.x, area.y + r.y, r.width, r.height); }
		static void Draw(string kind, Rect position, string text, Texture image) {
			Host.Drawn.Add(new Drawing { kind = kind, rect = Absolute(position), text = text, texture = image });
		}

		public static bool Button(Rect position, string text) {
			Draw("Button", position, text, null);
			// This stub takes the click on the frame the mouse goes down, while Unity's button
			// returns true when the mouse is released over it.
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Absolute(position).Contains(p) && Clip().Contains(p);
		}
		public static void Box(Rect position, string text) { Draw("Box", position, text, null); }
		public static void Label(Rect position, string text) { Draw("Label", position, text, null); }
		/// <summary>
		/// This stub ignores the style, while Unity draws the label with the style's font, size and
		/// colour.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, null, image); }

		static Rect Clip() {
			Rect c = new Rect(0, 0, Screen.width, Screen.height);
			foreach (Rect r in areas) c = Intersect(c, r);
			return c;
		}
		static Rect Intersect(Rect a, Rect b) {
			float x = Mathf.Max(a.x, b.x), y = Mathf.Max(a.y, b.y);
			return new Rect(x, y, Mathf.Max(0, Mathf.Min(a.xMax, b.xMax) - x), Mathf.Max(0, Mathf.Min(a.yMax, b.yMax) - y));
		}

		public static void BeginGroup(Rect position) {
			Rect r = Absolute(position);
			areas.Push(r);
			area = r;
		}
		public static void EndGroup() { areas.Pop(); area = areas.Count > 0 ? areas.Peek() : new Rect(0, 0, Screen.width, Screen.height); }

		/// <summary>
		/// This stub draws no scrollbars and takes no drags, so the position changes only through
		/// ScrollTo, while Unity lets the user scroll.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			return BeginScrollView(position, scrollPosition, viewRect, false, false);
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			int id = scrollViews++;
			Rect target;
			if (scrollTargets.TryGetValue(id, out target)) {
				scrollTargets.Remove(id);
				if (target.y < scrollPosition.y) scrollPosition.y = target.y;
				if (target.yMax > scrollPosition.y + position.height) scrollPosition.y = target.yMax - position.height;
				if (target.x < scrollPosition.x) scrollPosition.x = target.x;
				if (target.xMax > scrollPosition.x + position.width) scrollPosition.x = target.xMax - position.width;
				scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
				scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height));
			}
			Rect r = Absolute(position);
			areas.Push(r);
			area = new Rect(r.x - scrollPosition.x + viewRect.x, r.y - scrollPosition.y + viewRect.y, viewRect.width, viewRect.height);
			scrollAreas.Push(id);
			return scrollPosition;
		}
		static readonly Stack<int> scrollAreas = new Stack<int>();
		public static void EndScrollView() { scrollAreas.Pop(); EndGroup(); }
		public static void ScrollTo(Rect position) { if (scrollAreas.Count > 0) scrollTargets[scrollAreas.Peek()] = position; }
	}

	public class GUIElement : Behaviour {
		internal virtual Rect ScreenRect() { return new Rect(); }
		internal Vector2 Anchor() {
			Vector3 p = transform.position;
			return new Vector2(p.x * Screen.width, p.y * Screen.height);
		}
		public Rect GetScreenRect() { return ScreenRect(); }
		public Rect GetScreenRect(Camera camera) { return ScreenRect(); }
		public bool HitTest(Vector3 screenPosition) {
			return enabled && gameObject.activeInHierarchy && ScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	public class GUITexture : GUIElement {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		internal override Rect ScreenRect() {
			Vector2 a = Anchor();
			return new Rect(a.x + pixelInset.x, a.y + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement {
		public string text = "";
		public Font font;
		public int fontSize;
		public TextAnchor anchor;
		public Vector2 pixelOffset;
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
		internal override Rect ScreenRect() {
			Vector2 a = Anchor(), size = GUIStyle.TextSize(text, fontSize > 0 ? fontSize : 16);
			int column = (int)anchor % 3, row = (int)anchor / 3;
			return new Rect(a.x + pixelOffset.x - size.x * column / 2, a.y + pixelOffset.y - size.y * (2 - row) / 2, size.x, size.y);
		}
		internal override void AfterClone() { base.AfterClone(); if (own != null) own = new Material { color = own.color }; }
	}
}
