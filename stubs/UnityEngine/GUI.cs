// Plain stand-in of the game engine's immediate-mode GUI, not the engine: each control is drawn at its absolute
// rect, recorded in Engine.drawn, and answers the host's click and typed text of this frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUISkin : Object { }

	public static class GUI
	{
		public static GUISkin skin;
		// The field clicked last, which typed text goes to.
		internal static Rect? focus;
		static Vector2 _offset;
		static readonly Stack<Vector2> _offsets = new Stack<Vector2>();

		internal static void Begin ()
		{
			skin = null;
			_offset = Vector2.zero;
			_offsets.Clear();
		}

		public static void BeginGroup (Rect position)
		{
			_offsets.Push(_offset);
			_offset = new Vector2(_offset.x + position.x, _offset.y + position.y);
		}

		public static void EndGroup () => _offset = _offsets.Pop();

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, viewRect.width, viewRect.height));
			return scrollPosition;
		}

		public static void EndScrollView () => EndGroup();

		public static void Label (Rect position, string text) => Draw("Label", Absolute(position), Quote(text));

		public static void Label (Rect position, Texture image) => Draw("Label", Absolute(position), Image(image));

		public static bool Button (Rect position, string text) => Control("Button", position, Quote(text)) != null;

		public static bool Button (Rect position, Texture image) => Control("Button", position, Image(image)) != null;

		// The cell clicked, else the one given.
		public static int SelectionGrid (Rect position, int selected, string[] texts, int xCount)
		{
			Vector2? at = Control("SelectionGrid", position, string.Join(" ", texts.Select(Quote)));
			if (at == null)
				return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			int cell = (int)(at.Value.y * rows / position.height) * xCount + (int)(at.Value.x * xCount / position.width);
			return cell < texts.Length ? cell : selected;
		}

		// The value at the click's x, else the one given.
		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue)
		{
			Rect a = Absolute(position);
			Vector2? at = Hit(a);
			if (at != null)
				value = leftValue + at.Value.x / a.width * (rightValue - leftValue);
			Draw("HorizontalSlider", a, value.ToString("0.####"));
			return value;
		}

		public static string TextField (Rect position, string text, int maxLength = int.MaxValue) => Field("TextField", position, text, maxLength);

		public static string TextArea (Rect position, string text) => Field("TextArea", position, text, int.MaxValue);

		// Typed text replaces the text of the field clicked last, cut to its maximum length.
		static string Field (string kind, Rect position, string text, int maxLength)
		{
			Rect a = Absolute(position);
			if (Hit(a) != null)
				focus = a;
			if (Engine.typed != null && focus == a)
				text = Engine.typed.Length > maxLength ? Engine.typed.Substring(0, maxLength) : Engine.typed;
			Draw(kind, a, Quote(text));
			return text;
		}

		static Vector2? Control (string kind, Rect position, string content)
		{
			Rect a = Absolute(position);
			Draw(kind, a, content);
			return Hit(a);
		}

		static Rect Absolute (Rect r) => new Rect(r.x + _offset.x, r.y + _offset.y, r.width, r.height);

		// Where this frame's click falls inside the rect; the click is taken by the first control it falls in.
		static Vector2? Hit (Rect a)
		{
			if (Engine.click is not Vector2 c || c.x < a.x || c.y < a.y || c.x >= a.x + a.width || c.y >= a.y + a.height)
				return null;
			Engine.click = null;
			return new Vector2(c.x - a.x, c.y - a.y);
		}

		static void Draw (string kind, Rect a, string content) => Engine.drawn.Add($"{kind} {a}{(skin ? " " + skin.name : "")} {content}");

		static string Quote (string text) => "\"" + text + "\"";

		static string Image (Texture image) => "image:" + (image ? image.name : "none");
	}
}
