/*
 * Keeps the player's progress in one object that persists across scenes: points, hints, world
 * completion values and a per-question state array. Awake loads these from PlayerPrefs, and
 * SaveToPlayerPrefs writes them back. A static flag keeps the first instance across scene loads
 * and destroys later copies. Once a second, RecalculateLocked clears expired question locks and
 * recounts solved questions per world into pointsworld1 and pointsworld2, which the menu reads.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GameMain : MonoBehaviour
{
	public int minorVersion;
	public int majorVersion;
	public string gameName;
	public bool developmentVersion;
	public int levels;
	public int[] levelUnlockThreshold;
	public int questionLockTime;
	public int questionsPerLevel;
	public int gameWorlds;
	public int levelsPerWorld;
	public int world1completed;
	public int world2completed;
	[NonSerialized]
	public static bool created;
	public int points;
	public int hints;
	public int stars;
	public bool washighscore;
	public int menu;
	public int world;
	public int pointsworld1;
	public int pointsworld2;
	/// <summary>
	/// One entry per question, indexed level * questionsPerLevel + question: 1 means solved, a
	/// negative value means locked at that minute of the day, and 0 means open.
	/// </summary>
	public int[] questionState;
	static GameMain()
	{
		GameMain.created = false;
	}

	public GameMain()
	{
		this.levelsPerWorld = 20;
		this.menu = 1;
	}

	public virtual void Awake()
	{
		if (!GameMain.created)
		{
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
			GameMain.created = true;
			Debug.Log("GameMain.js: Created!");
		}
		else
		{
			Debug.Log("GameMain.js: Duplicate Destroyed!");
			UnityEngine.Object.Destroy(this.gameObject);
		}
		// The array must be sized from levels and questionsPerLevel before loading, because
		// LoadFromPlayerPrefs writes every index.
		this.questionState = new int[this.levels * this.questionsPerLevel];
		this.LoadFromPlayerPrefs();
	}

	public virtual void Start()
	{
		this.InvokeRepeating("RecalculateLocked", 1f, 1f);
	}

	public virtual void Update()
	{
	}

	public virtual void RecalculateLocked()
	{
		int world1Points = 0;
		int world2Points = 0;
		for (int i = 0; i < this.questionsPerLevel * this.levels; i++)
		{
			if (this.questionState[i] < 0)
			{
				System.DateTime datetime = System.DateTime.Now;
				int minutesNow = 60 * datetime.Hour + datetime.Minute;
				// Example with questionLockTime 15: a state of -600 at minute 605 leaves 10, so
				// the lock stays; at minute 615 it leaves 0 and is cleared. After midnight the
				// elapsed time goes negative and remaining exceeds the lock time, which also
				// clears the lock.
				int remaining = this.questionLockTime - (minutesNow - Mathf.Abs(this.questionState[i]));
				if (remaining < 1 || remaining > this.questionLockTime)
				{
					this.questionState[i] = 0;
				}
			}
			// The first world's levelsPerWorld levels count toward the country mode total, the rest
			// toward the flag mode total.
			if (i < this.levelsPerWorld * this.questionsPerLevel && this.questionState[i] == 1)
			{
				world1Points++;
			}
			if (i >= this.levelsPerWorld * this.questionsPerLevel && this.questionState[i] == 1)
			{
				world2Points++;
			}
		}
		this.pointsworld1 = world1Points;
		this.pointsworld2 = world2Points;
	}

	public virtual void SaveToPlayerPrefs()
	{
		PlayerPrefs.SetInt("points", this.points);
		PlayerPrefs.SetInt("hints", this.hints);
		PlayerPrefs.SetInt("world1completed", this.world1completed);
		PlayerPrefs.SetInt("world2completed", this.world2completed);
		for (int i = 0; i < this.levels * this.questionsPerLevel; i++)
		{
			// Keys are "questionState" followed by the index, matching the keys
			// LoadFromPlayerPrefs reads.
			PlayerPrefs.SetInt("questionState" + i, this.questionState[i]);
		}
		PlayerPrefs.Save();
	}

	public virtual void LoadFromPlayerPrefs()
	{
		this.points = PlayerPrefs.GetInt("points");
		this.hints = PlayerPrefs.GetInt("hints");
		this.world1completed = PlayerPrefs.GetInt("world1completed");
		this.world2completed = PlayerPrefs.GetInt("world2completed");
		for (int i = 0; i < this.levels * this.questionsPerLevel; i++)
		{
			this.questionState[i] = PlayerPrefs.GetInt("questionState" + i);
		}
	}
}
