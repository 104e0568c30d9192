/*
 * Draws a fixed test screen with the GuiLibrary helpers on each OnGUI call: the current scene
 * index and the time, sample text and texture buttons, a mock level tile and a quit button.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuiTestSript : MonoBehaviour
{
	private GUIStyle buttonStyle;
	public ToyStyle labelStyle;
	public ToyTextureStyle starStyle;
	public Texture tex;
	public Texture star;
	public Texture stargrey;
	public GuiTestSript()
	{
	}

	public virtual void OnGUI()
	{
		GuiLibrary.ToyLabel(new Rect(1, 1, 20, 10), new GUIContent("Stage: " + Application.loadedLevel), this.labelStyle);
		GuiLibrary.ToyLabel(new Rect(79, 1, 20, 10), new GUIContent(DateTime.Now.ToString()), this.labelStyle);
		GuiLibrary.ToyButton(new Rect(20, 20, 20, 10), new GUIContent("ToyGuiLib 0.99"), this.labelStyle);
		GuiLibrary.ToyButton(new Rect(40, 40, 20, 20), new GUIContent(this.tex), this.labelStyle);
		GuiLibrary.ToyTexture(new Rect(60, 60, 20, 20), new GUIContent(this.tex), this.starStyle);
		GuiLibrary.ToyTexture(new Rect(20, 60, 3, 3), new GUIContent(this.star), this.starStyle);
		int baseX = 20;
		int baseY = 80;
		// A blank button as background, with a label and three star textures drawn over it at
		// offsets from baseX and baseY, forms a tile like a level entry.
		GuiLibrary.ToyButton(new Rect(baseX, baseY, 20, 15), new GUIContent(string.Empty), this.labelStyle);
		GuiLibrary.ToyLabel(new Rect(baseX + 1, baseY + 1, 18, 10), new GUIContent("16"), this.labelStyle);
		GuiLibrary.ToyTexture(new Rect(baseX + 1, baseY + 10, 6, 4), new GUIContent(this.star), this.starStyle);
		GuiLibrary.ToyTexture(new Rect(baseX + 1 + 6, baseY + 10, 6, 4), new GUIContent(this.star), this.starStyle);
		GuiLibrary.ToyTexture(new Rect(baseX + 1 + 6 + 6, baseY + 10, 6, 4), new GUIContent(this.stargrey), this.starStyle);
		// ToyButton returns true on the GUI event in which the button is clicked.
		if (GuiLibrary.ToyButton(new Rect(50, 85, 20, 10), new GUIContent("QUIT"), this.labelStyle))
		{
			Application.Quit();
		}
	}
}
