// Stand-in for Unity's immediate-mode GUI, drawn as text: on a printed frame each label, button and
// texture is a line with its pixel rect, its font size and its text or [texture name]. Text is
// measured with simple metrics that grow with the font size. The screen is 720 x 1280 pixels.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public static Vector2 zero = new Vector2(0, 0);
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Screen
	{
		public static int width
		{
			get { return 720; }
		}

		public static int height
		{
			get { return 1280; }
		}
	}

	public enum TextAnchor
	{
		MiddleCenter
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public class Font : Object
	{
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;

		public GUIContent(string text)
		{
			this.text = text;
		}

		public GUIContent(Texture image)
		{
			this.image = image;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public Font font;
		public bool wordWrap;

		public GUIStyle(string name)
		{
		}

		/// <summary>
		/// A character is half the font size wide and a line 1.2 times its size high; an image
		/// measures as itself.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			if (content.image != null)
			{
				return new Vector2(content.image.width, content.image.height);
			}
			string[] lines = content.text.Split('\n');
			return new Vector2(lines.Max(l => l.Length) * this.fontSize * 0.5f, lines.Length * this.fontSize * 1.2f);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			return this.CalcSize(content).y;
		}
	}

	public class GUI
	{
		internal static Vector2? click;
		static Rect? view;
		static Vector2 offset;

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			GUI.Draw("label", position, content, style);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Rect? rect = GUI.Draw("button", position, content, style);
			return rect.HasValue && GUI.click.HasValue && GUI.Holds(rect.Value, GUI.click.Value) && (GUI.view == null || GUI.Holds(GUI.view.Value, GUI.click.Value));
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			GUI.Draw("texture", position, new GUIContent(image), null);
		}

		/// <summary>
		/// Clamps the scroll position to the view and offsets the controls up to EndScrollView by it;
		/// those outside the visible rect are neither drawn nor clicked.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition.x = Math.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
			scrollPosition.y = Math.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
			GUI.view = position;
			GUI.offset = new Vector2(position.x + viewRect.x - scrollPosition.x, position.y + viewRect.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			GUI.view = null;
			GUI.offset = Vector2.zero;
		}

		static bool Holds(Rect rect, Vector2 point)
		{
			return point.x >= rect.x && point.x < rect.x + rect.width && point.y >= rect.y && point.y < rect.y + rect.height;
		}

		/// <summary>
		/// Places a control by the open scroll view and prints it on a printed frame; null when it
		/// lies outside the view.
		/// </summary>
		static Rect? Draw(string kind, Rect position, GUIContent content, GUIStyle style)
		{
			Rect rect = new Rect(position.x + GUI.offset.x, position.y + GUI.offset.y, position.width, position.height);
			Rect visible = GUI.view ?? rect;
			if (rect.x >= visible.x + visible.width || rect.x + rect.width <= visible.x || rect.y >= visible.y + visible.height || rect.y + rect.height <= visible.y)
			{
				return null;
			}
			if (Engine.printing)
			{
				Console.WriteLine("{0} ({1:0}, {2:0}, {3:0}, {4:0}){5} {6}", kind, rect.x, rect.y, rect.width, rect.height, style == null ? string.Empty : " size " + style.fontSize, content.image == null ? "\"" + content.text.Replace("\n", "\\n") + "\"" : "[" + content.image.name + "]");
			}
			return rect;
		}
	}
}
