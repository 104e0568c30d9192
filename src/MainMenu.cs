/*
 * Runs the main menu scene as a state machine on the menu field: 1 is the title screen, 2 the
 * scrollable level list of the chosen world, 3 options, 4 credits and 5 help. Start copies the
 * menu and world to open from the GameController-tagged GameMain, and every screen reads scores
 * and settings from that object. Update turns touch drags into list scrolling and blocks taps
 * while a drag is in progress. The canTap and canEscape flags, restored by the Wait coroutines,
 * keep a single tap or Escape release from acting twice.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	public ToyStyle labelStyle;
	public ToyStyle menuButtonStyle;
	public ToyStyle levelsButtonStyle;
	public ToyStyle labelScoreStyle;
	public ToyStyle labelCreditsStyle;
	private int menu;
	private int world;
	private Vector2 scrollPosition;
	/// <summary>
	/// Found by the GameController tag in Start; every screen depends on it carrying a GameMain
	/// component.
	/// </summary>
	private GameObject gameController;
	/// <summary>
	/// False while a touch drag is in progress, so a level button under the finger does not load
	/// its scene.
	/// </summary>
	private bool canTap;
	/// <summary>
	/// Cleared when Escape moves back a screen, so the same key release is not handled again by the
	/// screen just shown.
	/// </summary>
	private bool canEscape;
	public MainMenu()
	{
		this.scrollPosition = Vector2.zero;
		this.canTap = true;
		this.canEscape = true;
	}

	public virtual void Start()
	{
		this.gameController = GameObject.FindGameObjectWithTag("GameController");
		this.menu = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).menu;
		Debug.Log("MENU=" + this.menu);
		this.world = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).world;
		Debug.Log("WORLD=" + this.world);
		// Clears pending input so a touch or key from the previous scene is not read by this menu.
		Input.ResetInputAxes();
	}

	/// <summary>
	/// Re-enables taps 0.2 seconds after a touch ends or is canceled.
	/// </summary>
	public virtual IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.2f);
		Input.ResetInputAxes();
		this.canTap = true;
		Debug.Log("CAN TAP!!!");
	}

	/// <summary>
	/// Re-enables Escape 0.3 seconds after it moved back a screen.
	/// </summary>
	public virtual IEnumerator Wait2()
	{
		yield return new WaitForSeconds(0.3f);
		Input.ResetInputAxes();
		this.canEscape = true;
		Debug.Log("CAN Escape!!!");
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				this.canTap = true;
			}
			if (touch.phase == TouchPhase.Moved)
			{
				// Dragging adds three times the finger's vertical movement to the scroll offset.
				this.scrollPosition.y = this.scrollPosition.y + 3 * touch.deltaPosition.y;
				this.canTap = false;
			}
			if (touch.phase == TouchPhase.Ended)
			{
				Input.ResetInputAxes();
				this.StartCoroutine(this.Wait());
			}
			if (touch.phase == TouchPhase.Canceled)
			{
				Input.ResetInputAxes();
				this.StartCoroutine(this.Wait());
			}
		}
	}

	public virtual void OnGUI()
	{
		if (this.menu == 1)
		{
			GuiLibrary.ToyLabel(new Rect(1, 1, 98, 10), new GUIContent(((GameMain)this.gameController.GetComponent(typeof(GameMain))).gameName), this.labelStyle);
			if (GuiLibrary.ToyButton(new Rect(20, 33, 60, 10), new GUIContent("Guess country"), this.menuButtonStyle))
			{
				// World 0 is the country mode and world 1 the flag mode; both open the level list.
				this.world = 0;
				this.menu = 2;
			}
			if (GuiLibrary.ToyButton(new Rect(20, 45, 60, 10), new GUIContent("Guess flag"), this.menuButtonStyle))
			{
				this.world = 1;
				this.menu = 2;
			}
			if (GuiLibrary.ToyButton(new Rect(20, 60, 60, 10), new GUIContent("Options"), this.menuButtonStyle))
			{
				this.menu = 3;
			}
			if (GuiLibrary.ToyButton(new Rect(20, 71, 60, 7), new GUIContent("Follow us on Twitter"), this.menuButtonStyle))
			{
				Application.OpenURL("https://twitter.com/PrivoDorGames");
			}
			GuiLibrary.ToyLabel(new Rect(1, 15, 98, 15), new GUIContent("Total score: " + ((GameMain)this.gameController.GetComponent(typeof(GameMain))).points), this.labelStyle);
			if (Input.GetKeyUp(KeyCode.Escape) && this.canEscape)
			{
				Input.ResetInputAxes();
				Application.Quit();
			}
		}
		if (this.menu == 2)
		{
			// modePoints is the solved count of the selected world, which decides which levels are
			// unlocked.
			int modePoints = 0;
			GuiLibrary.ToyLabel(new Rect(33, 1, 32, 9), new GUIContent("Total: " + ((GameMain)this.gameController.GetComponent(typeof(GameMain))).points), this.labelScoreStyle);
			if (this.world == 0)
			{
				GuiLibrary.ToyLabel(new Rect(66, 1, 32, 9), new GUIContent("Mode: " + ((GameMain)this.gameController.GetComponent(typeof(GameMain))).pointsworld1), this.labelScoreStyle);
				GuiLibrary.ToyLabel(new Rect(1, 10, 98, 9), new GUIContent("Guess the country mode"), this.labelScoreStyle);
				modePoints = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).pointsworld1;
			}
			if (this.world == 1)
			{
				GuiLibrary.ToyLabel(new Rect(66, 1, 32, 9), new GUIContent("Mode: " + ((GameMain)this.gameController.GetComponent(typeof(GameMain))).pointsworld2), this.labelScoreStyle);
				GuiLibrary.ToyLabel(new Rect(1, 10, 98, 9), new GUIContent("Guess the flag mode"), this.labelScoreStyle);
				modePoints = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).pointsworld2;
			}
			Rect rect = GuiLibrary.CalculateRect(1, 20, 98, 70);
			// Each level row takes 12 percent of the screen height, so 20 levels give a view of
			// 239 percent to scroll through.
			int viewHeight = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).levelsPerWorld * 12 - 1;
			Rect viewRect = GuiLibrary.CalculateRect(0, 0, 90, viewHeight);
			this.scrollPosition = GUI.BeginScrollView(rect, this.scrollPosition, viewRect);
			int levelIndex = 0;
			int question = 0;
			int state = 0;
			int solved = 0;
			// World 1 starts at level levelsPerWorld, so its questions follow the first world's in
			// questionState.
			int firstLevel = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).levelsPerWorld * this.world;
			bool nextLockedShown = false;
			for (int level = firstLevel; level < firstLevel + ((GameMain)this.gameController.GetComponent(typeof(GameMain))).levelsPerWorld; level++)
			{
				// levelUnlockThreshold is indexed by the level's position within the world, so
				// both worlds share the same thresholds and the array needs at least
				// levelsPerWorld entries.
				if (modePoints >= ((GameMain)this.gameController.GetComponent(typeof(GameMain))).levelUnlockThreshold[levelIndex])
				{
					// For world 1, with 20 levels per world and 15 questions per level, level 20
					// starts at question 300.
					int firstQuestion = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).questionsPerLevel * level;
					question = 0;
					while (question < ((GameMain)this.gameController.GetComponent(typeof(GameMain))).questionsPerLevel)
					{
						state = ((GameMain)this.gameController.GetComponent(typeof(GameMain))).questionState[firstQuestion + question];
						if (state == 1)
						{
							solved++;
						}
						question++;
					}
					// The click only counts while canTap holds, so finishing a drag over a button
					// does not open a level; the scene loaded has build index level + 1.
					if (GuiLibrary.ToyButton(new Rect(4, levelIndex * 12, 86, 10), new GUIContent("Level: " + (levelIndex + 1) + " - " + solved + " of " + ((GameMain)this.gameController.GetComponent(typeof(GameMain))).questionsPerLevel), this.levelsButtonStyle) && this.canTap)
					{
						Debug.Log("cnt=" + level);
						Application.LoadLevel(level + 1);
					}
				}
				else if (!nextLockedShown)
				{
					// Only the first locked level shows how many more points it needs; later
					// locked levels just read LOCKED.
					if (GuiLibrary.ToyButton(new Rect(4, levelIndex * 12, 86, 10), new GUIContent("Level: " + (levelIndex + 1) + " - " + (((GameMain)this.gameController.GetComponent(typeof(GameMain))).levelUnlockThreshold[levelIndex] - modePoints) + " more to unlock"), this.levelsButtonStyle))
					{
					}
					nextLockedShown = true;
				}
				else if (GuiLibrary.ToyButton(new Rect(4, levelIndex * 12, 86, 10), new GUIContent("Level: " + (levelIndex + 1) + " - LOCKED!"), this.levelsButtonStyle))
				{
				}
				levelIndex++;
				// solved is reset for each level so every row counts only its own questions.
				solved = 0;
			}
			GUI.EndScrollView();
			if (Input.GetKeyUp(KeyCode.Escape) && this.canEscape)
			{
				Input.ResetInputAxes();
				// Escape returns from the level list or options to the title screen, and from
				// credits or help to options. Clearing canEscape stops the next OnGUI call in the
				// same frame, which still sees the key release, from acting on the new screen.
				this.canEscape = false;
				this.menu = 1;
				this.StartCoroutine(this.Wait2());
			}
		}
		if (this.menu == 3)
		{
			GuiLibrary.ToyLabel(new Rect(1, 1, 98, 10), new GUIContent(((GameMain)this.gameController.GetComponent(typeof(GameMain))).gameName), this.labelStyle);
			if (GuiLibrary.ToyButton(new Rect(20, 20, 60, 10), new GUIContent("Reset Game"), this.menuButtonStyle))
			{
				// Deleting all keys and then reloading resets GameMain to zeros, because
				// PlayerPrefs.GetInt returns 0 for missing keys.
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
				((GameMain)this.gameController.GetComponent(typeof(GameMain))).LoadFromPlayerPrefs();
			}
			if (GuiLibrary.ToyButton(new Rect(20, 35, 60, 10), new GUIContent("Help"), this.menuButtonStyle))
			{
				this.menu = 5;
			}
			if (GuiLibrary.ToyButton(new Rect(20, 50, 60, 10), new GUIContent("Credits"), this.menuButtonStyle))
			{
				this.menu = 4;
			}
			if (Input.GetKeyUp(KeyCode.Escape) && this.canEscape)
			{
				Input.ResetInputAxes();
				this.canEscape = false;
				this.menu = 1;
				this.StartCoroutine(this.Wait2());
			}
		}
		if (this.menu == 4)
		{
			GuiLibrary.ToyLabel(new Rect(1, 1, 98, 10), new GUIContent(((GameMain)this.gameController.GetComponent(typeof(GameMain))).gameName), this.labelStyle);
			GuiLibrary.ToyLabel(new Rect(1, 20, 98, 60), new GUIContent("Game by: Fennotix, ValtaLia\n\nImages: Wikipedia\n\nBackground image: sxc.hu\n\nGreetingz to EvnoTec Security Team"), this.labelCreditsStyle);
			if (Input.GetKeyUp(KeyCode.Escape) && this.canEscape)
			{
				Input.ResetInputAxes();
				this.canEscape = false;
				this.menu = 3;
				this.StartCoroutine(this.Wait2());
			}
		}
		if (this.menu == 5)
		{
			GuiLibrary.ToyLabel(new Rect(1, 1, 98, 10), new GUIContent(((GameMain)this.gameController.GetComponent(typeof(GameMain))).gameName), this.labelStyle);
			GuiLibrary.ToyLabel(new Rect(1, 20, 98, 60), new GUIContent("Flags and Countries are divided into levels.\n\nEach level contains 15 questions.\n\nThe goal is to find correct answer from\nfour available options.\n\nEach correct answer gives you 1 point.\n\nPoints are needed to unlock next levels.\n\nWrong answer blocks question for 15 min.,\nyou can try again after that time.\n\nHave fun!"), this.labelCreditsStyle);
			if (Input.GetKeyUp(KeyCode.Escape) && this.canEscape)
			{
				Input.ResetInputAxes();
				this.canEscape = false;
				this.menu = 3;
				this.StartCoroutine(this.Wait2());
			}
		}
	}
}
