// The start: does the engine's part, holding the scenes that the editor's scene files and build
// settings would hold, and runs one of them on the engine stand-in with commands typed on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "guitest")
		{
			Engine.build = new Action[] { Program.GuiTestScene };
		}
		else
		{
			Engine.build = new Action[] { Program.MenuScene };
		}
		Engine.Run(Console.In);
	}

	/// <summary>
	/// Scene 0: the game state with its inspector values, the menu and the ad banner. Level scenes
	/// are not written, so the build holds none.
	/// </summary>
	public static void MenuScene()
	{
		GameObject game = new GameObject("GameMain");
		game.tag = "GameController";
		GameMain main = game.AddComponent<GameMain>();
		main.gameName = "Flags and Lands";
		main.levels = 26;
		main.questionsPerLevel = 15;
		main.gameWorlds = 2;
		main.levelsPerWorld = 13;
		main.questionLockTime = 15;
		main.levelUnlockThreshold = new int[] { 0, 10, 20, 30, 45, 60, 75, 90, 105, 120, 140, 160, 180 };
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.labelStyle.maxSize = 60;
		menu.menuButtonStyle.maxSize = 48;
		new GameObject("AdmobBanner").AddComponent<AdmobBanner>();
	}

	/// <summary>
	/// The GUI demo scene, with blank 64 x 64 placeholders for its missing art.
	/// </summary>
	public static void GuiTestScene()
	{
		GuiTestSript demo = new GameObject("GuiTest").AddComponent<GuiTestSript>();
		demo.tex = new Texture { name = "tex", width = 64, height = 64 };
		demo.star = new Texture { name = "star", width = 64, height = 64 };
		demo.stargrey = new Texture { name = "stargrey", width = 64, height = 64 };
	}
}
