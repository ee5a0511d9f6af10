using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the progress and the running level's state, and moves between screens by Messenger.
/// </summary>
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Level n rides Tracks' track n - 1, which holds tracks 0 to 19.
	/// </summary>
	public int maxLevel = 20;

	/// <summary>
	/// Seconds on a level's timer.
	/// </summary>
	public int maxTimer = 60;

	/// <summary>
	/// The highest unlocked level.
	/// </summary>
	public int curLevel = 1;

	public int runningLevel;

	/// <summary>
	/// Lives given on top of the passengers, taken first by a hit.
	/// </summary>
	public int lifeBonus;

	public int totalScore;

	/// <summary>
	/// "Lvl" plus the level number, to the lives with which it was cleared.
	/// </summary>
	public Dictionary<string, int> levelLifeDict = new Dictionary<string, int> ();

	public GameStatus gameStatus = GameStatus.GAME_IS_OVER;
	public bool isPaused;
	public bool isVolumeMute;

	private GameStatus statusBeforePause;

	public void UpdateGameStatus (GameStatus status)
	{
		gameStatus = status;
	}

	/// <summary>
	/// Resuming gives back the status from before the pause, so a level that ended while paused
	/// stays over.
	/// </summary>
	public void PauseGame (bool pause)
	{
		if (pause != isPaused) {
			if (pause) {
				statusBeforePause = gameStatus;
			}
			gameStatus = pause ? GameStatus.GAME_IS_PAUSED : statusBeforePause;
		}
		isPaused = pause;
		Time.timeScale = pause ? 0f : 1f;
		Messenger.Broadcast (pause ? "GAME_PAUSED" : "GAME_RESUMED");
	}

	public void MuteGameVolume (bool mute)
	{
		isVolumeMute = mute;
		AudioListener.volume = mute ? 0f : 1f;
	}

	public void GoToMainMenu ()
	{
		if (isPaused) {
			PauseGame (false);
		}
		Messenger.Broadcast ("MAIN_MENU_SCREEN");
	}

	public void GoToLevelNumber (int level)
	{
		LoadLevel (level, 0);
	}

	public void RestartCurrent (int bonus)
	{
		LoadLevel (runningLevel, bonus);
	}

	public void GoToNext ()
	{
		if (runningLevel < maxLevel) {
			GoToLevelNumber (runningLevel + 1);
		} else {
			Messenger.Broadcast ("GAME_COMPLETE");
		}
	}

	/// <summary>
	/// The level is not running until its car starts.
	/// </summary>
	void LoadLevel (int level, int bonus)
	{
		runningLevel = level;
		lifeBonus = bonus;
		Managers.Player.health = 3;
		gameStatus = GameStatus.GAME_IS_OVER;
		Messenger<int, int>.Broadcast ("LOAD_LEVEL_SCREEN", level, bonus);
	}

	public void LevelFailed ()
	{
		gameStatus = GameStatus.GAME_IS_OVER;
		Messenger.Broadcast ("LEVEL_FAILED");
	}

	/// <summary>
	/// Ends the level, adds its score, keeps its lives for level select, unlocks the next level
	/// and saves the progress.
	/// </summary>
	public void SaveScore (int level, int score, int lives)
	{
		gameStatus = GameStatus.GAME_IS_OVER;
		totalScore += score;
		levelLifeDict ["Lvl" + level] = lives;
		curLevel = Math.Max (curLevel, Math.Min (level + 1, maxLevel));
		Managers.Data.SaveGameState ();
	}

	/// <summary>
	/// Reports the total score to the leaderboard.
	/// </summary>
	public void SaveGameScore ()
	{
		Social.ReportScore (totalScore, "YOUR_LEADERBOARD_ID", (bool success) => {
		});
	}
}
