/*
 * Each test starts a fresh run of the example's scenes through Engine.Run and captures everything
 * written to Console in one StringWriter. Run resets the static state a new process would not
 * have, and Type then feeds more commands to that same run and returns only their output. The
 * assertions read the printed frame lines (kind, pixel rect, font size, text) and the live
 * GameMain found by its tag. With the 13 levels of 15 questions a world that MenuScene sets,
 * indices 0 to 194 belong to the country mode and 195 to 389 to the flag mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Runs share static state (GameMain.created, PlayerPrefs, the engine's scene), so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job through the example's scenes on the engine stand-in, as the start runs them.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Questions 0 to 4 are in the country range and 200 in the flag range, so this progress counts
	/// 5 and 1 solved.
	/// </summary>
	const string Progress = "points=6\nquestionState0=1\nquestionState1=1\nquestionState2=1\nquestionState3=1\nquestionState4=1\nquestionState200=1";
	static StringWriter output;

	/// <summary>
	/// A new run as a new process would start it: saved progress read from the file (written first
	/// unless prefs is null), then scene 0 of the build and the typed input.
	/// </summary>
	static string Run(string prefs, string input, params Action[] build)
	{
		if (prefs != null)
		{
			File.WriteAllText("PlayerPrefs.txt", prefs);
		}
		// The cached dictionary is cleared so that the next PlayerPrefs call rereads the file;
		// without this, keys from the previous test would carry over.
		typeof(PlayerPrefs).GetField("prefs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// This static flag is not reset by Engine.Run, which clears only the engine's objects and
		// timers, so without this the new scene's GameMain would meet a flag left over from the
		// last test.
		GameMain.created = false;
		Engine.build = build;
		Console.SetOut(GameTests.output = new StringWriter());
		Engine.Run(new StringReader(input));
		return GameTests.output.ToString();
	}

	static string Type(string input)
	{
		// Only the buffer is cleared, so the writer that Run installed stays in place and the
		// result holds just these commands and their printed frames.
		GameTests.output.GetStringBuilder().Clear();
		foreach (string line in input.Split('\n'))
		{
			Engine.Command(line);
		}
		return GameTests.output.ToString();
	}

	static GameMain Game()
	{
		return (GameMain)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameMain));
	}

	[Fact]
	public void GameStateLoadsProgressChecksLocksEachSecondAndOnlyTheFirstSurvivesLoads()
	{
		// The build holds the menu scene twice so that Application.LoadLevel(1) has a scene to
		// load. The frames so far ran at clock 0 to 0.95 s, so the recount has not yet run.
		Run(Progress, "wait 0.9", Program.MenuScene, Program.MenuScene);
		GameMain first = Game();
		Assert.Equal(6, first.points);
		Assert.Equal(0, first.pointsworld1);
		// With no frames to wait, only the printed frame runs, at 1.00 s, and it is the first
		// frame where the recount shows.
		Type("wait 0");
		Assert.Equal(5, first.pointsworld1);
		first.questionState[5] = 1;
		// This runs frames 1.05 to 1.95 s, which are short of the next second, so the newly solved
		// question 5 does not count yet.
		Type("wait 0.9");
		Assert.Equal(5, first.pointsworld1);
		Type("wait 0");
		Assert.Equal(6, first.pointsworld1);
		// Level 1 is scene 1, here a second copy of the menu scene.
		Assert.Contains("GameMain.js: Duplicate Destroyed!", Type("tap 360 450\ntap 360 300"));
		Assert.Same(first, Game());
		Assert.Single(Engine.objects, o => o.tag == "GameController");
		// Question 5, solved on the surviving GameMain, is still counted after the load, giving 6
		// of 15.
		Assert.Contains("\"Level: 1 - 6 of 15\"", Type("tap 360 450"));
	}

	[Fact]
	public void LocksClearAfterLockTimeAndSolvedQuestionsCountPerMode()
	{
		Run(string.Empty, string.Empty, Program.MenuScene);
		GameMain game = Game();
		int now = 60 * DateTime.Now.Hour + DateTime.Now.Minute;
		if (now < 20)
		{
			return; // a lock that spans midnight clears early
		}
		// A negative state is minus the minute of the day its lock began. A lock 5 minutes old
		// stays locked, and one 20 minutes old is past the 15 minute lock time and goes back to 0.
		game.questionState[10] = -(now - 5);
		game.questionState[11] = -(now - 20);
		// Question 194 is the last of the country range, and 195 and 389 are in the flag range.
		game.questionState[194] = 1;
		game.questionState[195] = 1;
		game.questionState[389] = 1;
		game.RecalculateLocked();
		Assert.Equal(-(now - 5), game.questionState[10]);
		Assert.Equal(0, game.questionState[11]);
		Assert.Equal(1, game.pointsworld1);
		Assert.Equal(2, game.pointsworld2);
		// The split follows the worlds the menu shows: with 20 levels a world, 195 is country mode.
		game.levelsPerWorld = 20;
		game.RecalculateLocked();
		Assert.Equal(2, game.pointsworld1);
		Assert.Equal(1, game.pointsworld2);
	}

	[Fact]
	public void ProgressSavedInOneRunLoadsInTheNextAndAnEmptyStoreLoadsAsZero()
	{
		Run(string.Empty, string.Empty, Program.MenuScene);
		GameMain game = Game();
		Assert.Equal(0, game.points + game.hints + game.world1completed + game.world2completed);
		Assert.All(game.questionState, state => Assert.Equal(0, state));
		game.points = 7;
		game.hints = 2;
		game.world2completed = 1;
		// A negative lock stamp must survive the round trip through the file just as the positive
		// counts do.
		game.questionState[389] = -615;
		game.SaveToPlayerPrefs();
		// Passing null keeps the file that the save wrote, so these values can come back only by
		// way of PlayerPrefs.txt.
		Run(null, string.Empty, Program.MenuScene);
		game = Game();
		Assert.Equal(new int[] { 7, 2, 0, 1, -615 }, new int[] { game.points, game.hints, game.world1completed, game.world2completed, game.questionState[389] });
	}

	[Fact]
	public void MainMenuShowsScoreOpensEachModeOptionsAndTwitterAndEscapeQuits()
	{
		string menu = Run(Progress, string.Empty, Program.MenuScene);
		Assert.Contains("label (7, 12, 705, 120) size 60 \"Flags and Lands\"", menu);
		Assert.Contains("\"Total score: 6\"", menu);
		Assert.Contains("\"Guess the country mode\"", Type("tap 360 450"));
		Assert.Contains("\"Guess the flag mode\"", Type("escape\ntap 360 600"));
		Assert.Contains("\"Reset Game\"", Type("wait 0.3\nescape\ntap 360 780"));
		Assert.Contains("OpenURL https://twitter.com/PrivoDorGames", Type("wait 0.3\nescape\ntap 360 890"));
		Type("wait 0.3\nescape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelListCountsSolvedRowsScrollsOnDragAndOpensUnlockedLevels()
	{
		// The trailing wait 1 takes the clock past 1 s, so the recount has run before the list is
		// printed.
		Run(Progress + "\nquestionState5=1\nquestionState6=1\nquestionState7=1\nquestionState8=1\nquestionState15=1", "tap 360 450\nwait 1", Program.MenuScene);
		string list = Type("wait 0");
		// The country mode has 10 solved questions (0 to 8 and 15). Level 2 needs 10 and is open,
		// level 3 needs 20 and so lacks 10, and level 4 shows as locked.
		Assert.Contains("label (237, 12, 230, 108) size 20 \"Total: 6\"", list);
		Assert.Contains("\"Mode: 10\"", list);
		Assert.Contains("button (35, 240, 619, 120) size 20 \"Level: 1 - 9 of 15\"", list);
		Assert.Contains("\"Level: 2 - 1 of 15\"", list);
		Assert.Contains("\"Level: 3 - 10 more to unlock\"", list);
		Assert.Contains("\"Level: 4 - LOCKED!\"", list);
		Assert.DoesNotContain("Level: 7", list);
		// Ten pixels up scroll the rows thirty; the touch ends on level 1 and opens nothing.
		string dragged = Type("drag 360 300 10");
		Assert.Contains("button (35, 210, 619, 120) size 20 \"Level: 1 - 9 of 15\"", dragged);
		Assert.DoesNotContain("cnt=", dragged);
		Assert.DoesNotContain("CAN TAP!!!", dragged);
		// Taps are turned back on only some frames after the drag has ended.
		Assert.Contains("CAN TAP!!!", Type("wait 0.2"));
		// The level opens, but LoadLevel(1) fails because this build holds scene 0 alone.
		Assert.Contains("cnt=0\nLevel 1 couldn't be loaded", Type("tap 360 300"));
		Assert.Contains("\"Total score: 6\"", Type("escape"));
		string flags = Type("tap 360 600");
		// The flag mode has 1 solved question (200), so its level 2, which needs 10, lacks 9.
		Assert.Contains("\"Mode: 1\"", flags);
		Assert.Contains("\"Level: 1 - 1 of 15\"", flags);
		Assert.Contains("\"Level: 2 - 9 more to unlock\"", flags);
	}

	[Fact]
	public void OptionsResetsProgressShowsHelpAndCreditsAndEscapeGoesBackOneMenuAPress()
	{
		Run(Progress, "tap 360 780", Program.MenuScene);
		Assert.Contains("Game by:", Type("tap 360 630"));
		// Two escapes given in a row go back only one menu, from credits to options and not on to
		// the main menu.
		string back = Type("wait 0.2\nescape\nescape");
		Assert.Contains("\"Reset Game\"", back);
		Assert.DoesNotContain("Total score", back);
		Assert.Contains("Each level contains 15 questions.", Type("wait 0.3\ntap 360 480"));
		Assert.Contains("\"Reset Game\"", Type("escape"));
		Assert.Contains("\"Total score: 0\"", Type("tap 360 300\nwait 0.3\nescape"));
		// Reset leaves the store empty and saves it, so the file ends up with no lines.
		Assert.Equal(string.Empty, File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void GuiLibraryPlacesPercentRectsAndGrowsFontsToFit()
	{
		string demo = Run(string.Empty, string.Empty, Program.GuiTestScene);
		// x in 7.2 pixel percents, y in whole 12 pixel ones; the font stops where the text fills the width.
		Assert.Contains("button (144, 240, 144, 120) size 19 \"ToyGuiLib 0.99\"", demo);
		Assert.Contains("texture (432, 720, 144, 240) [tex]", demo);
		Run(string.Empty, string.Empty, Program.MenuScene);
		((MainMenu)Engine.objects.Find(o => o.name == "MainMenu").GetComponent(typeof(MainMenu))).labelStyle.maxSize = 200;
		Assert.Contains("size 91 \"Flags and Lands\"", Type("wait 0"));
	}

	[Fact]
	public void GuiDemoDrawsStageClockButtonsAndStarTileAndQuitEnds()
	{
		string demo = Run(string.Empty, string.Empty, Program.GuiTestScene);
		Assert.Contains("label (7, 12, 144, 120) size 20 \"Stage: 0\"", demo);
		// Only the first 8 characters of the current time string are compared.
		Assert.Contains("label (568, 12, 144, 120) size 14 \"" + DateTime.Now.ToString().Substring(0, 8), demo);
		Assert.Contains("button (288, 480, 144, 240) size 20 [tex]", demo);
		// Tile 16 is drawn as an empty button with its number label and a row of two stars and one
		// grey star.
		Assert.Contains("button (144, 960, 144, 180) size 20 \"\"\nlabel (151, 972, 129, 120) size 20 \"16\"\ntexture (151, 1080, 43, 48) [star]\ntexture (194, 1080, 43, 48) [star]\ntexture (237, 1080, 43, 48) [stargrey]", demo);
		Type("tap 430 1080");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AdBannerHandsItsSettingsToThePluginAtStart()
	{
		Assert.Contains("AdBannerObserver.Initialize: publisher YOUR_ADMOB_PUBLISHER_ID, test device test_device_code_here, refresh 60 s", Run(string.Empty, string.Empty, Program.MenuScene));
	}
}
