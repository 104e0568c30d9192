/*
 * Lays out IMGUI controls in screen percentages. CalculateRect turns a percent rectangle into
 * pixels from the current screen size. ToyLabel and ToyButton then grow the font from the style's
 * minimum until the text no longer fits the margin-reduced rectangle or passes the maximum size.
 * ToyTexture draws an image in a percent rectangle with the style's scale mode. ToyStyle and
 * ToyTextureStyle carry these settings and are edited in the inspector.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ToyStyle
{
	public int maxSize;
	public int minSize;
	public Vector2 margin;
	public TextAnchor textAlignment;
	public Font textFont;
	public ToyStyle()
	{
		this.maxSize = 20;
		this.minSize = 10;
		this.margin = new Vector2(10, 10);
		this.textAlignment = TextAnchor.MiddleCenter;
	}
}

[System.Serializable]
public class ToyTextureStyle
{
	public ScaleMode textureScaleMode;
	public ToyTextureStyle()
	{
		this.textureScaleMode = ScaleMode.StretchToFill;
	}
}

[System.Serializable]
public class GuiLibrary : MonoBehaviour
{
	public GuiLibrary()
	{
	}

	/// <summary>
	/// Each unit is one hundredth of the screen; on an 800-pixel-wide screen, x = 20 gives unitX 8
	/// and a left edge of 160.
	/// </summary>
	public static Rect CalculateRect(int x, int y, int w, int h)
	{
		float unitX = UnityBuiltins.parseFloat(Screen.width) / 100;
		int left = UnityBuiltins.parseInt(unitX * x);
		float unitY = Screen.height / 100;
		int top = UnityBuiltins.parseInt(unitY * y);
		int width = UnityBuiltins.parseInt(unitX * w);
		int height = UnityBuiltins.parseInt(unitY * h);
		return new Rect(left, top, width, height);
	}

	public static int CalculateWidth(int x)
	{
		float unitX = Screen.width / 100;
		return UnityBuiltins.parseInt(unitX * x);
	}

	public static int CalculateHeight(int y)
	{
		float unitY = Screen.height / 100;
		return UnityBuiltins.parseInt(unitY * y);
	}

	public static void ToyLabel(Rect percentRect, GUIContent content, ToyStyle style)
	{
		bool done = false;
		GUIStyle guiStyle = new GUIStyle("label");
		// The percent rectangle's fields are cast to int, so fractional percentages are dropped.
		Rect rect = CalculateRect((int)percentRect.x, (int)percentRect.y, (int)percentRect.width, (int)percentRect.height);
		float maxHeight = rect.height - style.margin.y;
		float maxWidth = rect.width - style.margin.x;
		int maxFontSize = style.maxSize;
		// Starts one below minSize so the first pass of the loop tries minSize itself.
		guiStyle.fontSize = style.minSize - 1;
		guiStyle.alignment = style.textAlignment;
		guiStyle.font = style.textFont;
		// Word wrap is off so CalcSize measures the text on a single line, which makes the width
		// test meaningful.
		guiStyle.wordWrap = false;
		while (true)
		{
			guiStyle.fontSize = guiStyle.fontSize + 1;
			// Stops at the first size that is too tall, too wide or above maxSize, then steps back
			// one. With sizes 10 to 20 and roomy text this settles on 20; if even size 10 does not
			// fit, the result is 9.
			if (guiStyle.CalcHeight(content, maxWidth) >= maxHeight || guiStyle.CalcSize(content).x >= maxWidth || guiStyle.fontSize > maxFontSize)
			{
				done = true;
				guiStyle.fontSize = guiStyle.fontSize - 1;
			}
			if (done)
			{
				break;
			}
		}
		GUI.Label(rect, content, guiStyle);
	}

	public static bool ToyButton(Rect percentRect, GUIContent content, ToyStyle style)
	{
		bool done = false;
		GUIStyle guiStyle = new GUIStyle("button");
		Rect position = CalculateRect((int)percentRect.x, (int)percentRect.y, (int)percentRect.width, (int)percentRect.height);
		float maxHeight = position.height - style.margin.y;
		float maxWidth = position.width - style.margin.x;
		int maxFontSize = style.maxSize;
		guiStyle.fontSize = style.minSize - 1;
		guiStyle.alignment = style.textAlignment;
		guiStyle.font = style.textFont;
		guiStyle.wordWrap = false;
		while (true)
		{
			guiStyle.fontSize = guiStyle.fontSize + 1;
			if (guiStyle.CalcHeight(content, maxWidth) >= maxHeight || guiStyle.CalcSize(content).x >= maxWidth || guiStyle.fontSize > maxFontSize)
			{
				done = true;
				guiStyle.fontSize = guiStyle.fontSize - 1;
			}
			if (done)
			{
				break;
			}
		}
		return GUI.Button(position, content, guiStyle);
	}

	public static void ToyTexture(Rect percentRect, GUIContent content, ToyTextureStyle style)
	{
		Rect rect = CalculateRect((int)percentRect.x, (int)percentRect.y, (int)percentRect.width, (int)percentRect.height);
		GUI.DrawTexture(rect, content.image, style.textureScaleMode);
	}
}
