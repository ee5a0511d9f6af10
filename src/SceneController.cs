/*
 * Runs one level's scene. Start subscribes to Messenger events, fills the level and lives labels
 * and queues the ready sound; OnDestroy removes the same handlers. START_THE_CAR marks the game as
 * running and starts a once-per-second countdown from the level's maxTimer, which fails the level
 * if it reaches zero while the game is still running. Outcome events show delayed panels, play
 * sounds, save a score and toggle banner ads. Pause and resume events toggle audio and the pause
 * screen. GetTracks exports the EdgeCollider2D paths as integer point arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneController : MonoBehaviour
{
	GameObject player1;
	GameObject player2;
	GameObject player3;
	/// <summary>
	/// Seconds left in the level. Start sets it, ReduceTimer lowers it, and OnLevelComplete
	/// multiplies it into the score.
	/// </summary>
	int timeRemaining;

	AudioSource audio;

	[SerializeField]
	AudioClip readyAudio;

	[SerializeField]
	AudioClip goAudio;

	[SerializeField]
	AudioClip levelCompleteAudio;

	void Awake ()
	{
		audio = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Each event name and handler here must match its AddListener call in Start, or the
	/// subscription stays registered.
	/// </summary>
	void OnDestroy ()
	{
		Messenger.RemoveListener ("LEVEL_FAILED", OnLevelFailed);	
		Messenger.RemoveListener ("ALL_PLAYERS_OUT_OF_CAR", OnAllPlayersOutOfCar);			

		Messenger.RemoveListener ("START_THE_CAR", OnStartTheCar);	
		Messenger<int>.RemoveListener ("LEVEL_COMPLETE", OnLevelComplete);					
		Messenger.RemoveListener ("PLAYER_HAS_MOVED", OnPlayerHasMoved);

		Messenger.RemoveListener ("GAME_PAUSED", OnGamePaused);
		Messenger.RemoveListener ("GAME_RESUMED", OnGameResumed);

		StopAllCoroutines ();
	}

	IEnumerator GameReadyAudio()
	{
		yield return new WaitForSeconds (1f);
		audio.PlayOneShot (readyAudio);
	}

	IEnumerator StartBackgroundAudio()
	{
		yield return new WaitForSeconds (0.5f);
		audio.volume = 0.65f;
		audio.Play ();
	}

	void Start ()
	{			
		timeRemaining = Managers.Level.maxTimer;

		Messenger.AddListener ("LEVEL_FAILED", OnLevelFailed);	
		Messenger.AddListener ("ALL_PLAYERS_OUT_OF_CAR", OnAllPlayersOutOfCar);		

		Messenger<int>.AddListener ("LEVEL_COMPLETE", OnLevelComplete);			
		Messenger.AddListener ("START_THE_CAR", OnStartTheCar);
		Messenger.AddListener ("PLAYER_HAS_MOVED", OnPlayerHasMoved);

		Messenger.AddListener ("GAME_PAUSED", OnGamePaused);
		Messenger.AddListener ("GAME_RESUMED", OnGameResumed);

		GameObject LevelText = EpicUtils.FindObject (gameObject, "LvlText");
		if (LevelText != null) {
			// For example, runningLevel 3 shows "Lvl3".
			LevelText.GetComponent<Text> ().text = "Lvl" + Managers.Level.runningLevel;
		}

		GameObject LifeText = EpicUtils.FindObject (gameObject, "LifeText");
		if (LifeText != null) {
			// For example, health 2 plus lifeBonus 1 shows "Lives 3".
			LifeText.GetComponent<Text> ().text = "Lives " + (Managers.Player.health + Managers.Level.lifeBonus);
		}

		StartCoroutine (GameReadyAudio ());
		AdmobAdsHandler.HideBannerAds ();			
	}

	/// <summary>
	/// Each EdgeCollider2D on the "Path" child becomes an int[n,2] array, keyed by its position in
	/// the list: 0, 1, 2 and so on.
	/// </summary>
	public Hashtable GetTracks ()
	{		
		GameObject Foreground = EpicUtils.FindObject (gameObject, "Path");

		Hashtable data = new Hashtable ();
		Component[] trackRoads = Foreground.GetComponents (typeof(EdgeCollider2D));
		int index = 0;
		foreach (EdgeCollider2D trackRoad in trackRoads) {
			int[,] points = new int[trackRoad.points.Length, 2];
			for (int i = 0; i < trackRoad.points.Length; ++i) {
				Vector2 point = trackRoad.points [i];
				// The x value is shifted by this object's x position. The y value is shifted and
				// flipped about 576, so a point at y 100 with this object at y 0 becomes -(100 -
				// 576) = 476. The casts truncate toward zero.
				points [i, 0] = (int)(point.x + transform.position.x);
				points [i, 1] = (int)(-(point.y + transform.position.y - 576));
			}
			data.Add (index, points);
			index++;
		}	
		return data;
	}

	IEnumerator ShowLevelClearUI ()
	{		
		yield return new WaitForSeconds (1f);

		GameObject LevelClearScreen = EpicUtils.FindObject (gameObject, "LevelClearScreen");
		if (LevelClearScreen != null) {
			LevelClearScreen.SetActive (true);
		}	
	}

	IEnumerator ShowGameOverUI ()
	{
		yield return new WaitForSeconds (1f);

		GameObject GameOverPanel = EpicUtils.FindObject (gameObject, "LevelFailedScreen");
		if (GameOverPanel != null) {
			GameOverPanel.SetActive (true);
		}		
	}

	/// <summary>
	/// Game over is checked after each one-second wait, so a finished game stops counting without
	/// failing. With maxTimer 60, there are 60 ticks before the final check. If the time starts at
	/// zero or below, the loop is skipped and the level fails at once if it is running.
	/// </summary>
	IEnumerator ReduceTimer ()
	{
		while (timeRemaining > 0) {
			yield return new WaitForSeconds (1f);

			if (Managers.Level.gameStatus == GameStatus.GAME_IS_OVER)
				yield break;			
			
			timeRemaining--;

			GameObject TimerText = EpicUtils.FindObject (gameObject, "Timer");
			if (TimerText != null) {
				TimerText.GetComponent<Text> ().text = string.Empty + timeRemaining;
			}
		}

		if (Managers.Level.gameStatus == GameStatus.GAME_IS_RUNNING) {
			Managers.Level.LevelFailed ();
		}
	}

	void OnAllPlayersOutOfCar ()
	{
		StartCoroutine (ShowLevelClearUI ());				
	}

	void OnLevelFailed ()
	{
		audio.Stop ();
		StartCoroutine (ShowGameOverUI ());
		AdmobAdsHandler.ShowBannerAds ();		
	}

	/// <summary>
	/// One second after playing the level-complete clip, the whole source is stopped.
	/// </summary>
	IEnumerator playCompleteLevelAudio ()
	{
		yield return new WaitForEndOfFrame ();
		audio.PlayOneShot (levelCompleteAudio);
		yield return new WaitForSeconds (1f);
		audio.Stop ();
	}

	void OnLevelComplete (int lives)
	{	
		// The coroutine is started by name, so this string must match the method name exactly.
		StartCoroutine ("playCompleteLevelAudio");

		// For example, 20 seconds left and health 3 give a score of 60. The event's lives value is
		// passed through unchanged.
		int score = timeRemaining * Managers.Player.health;
		Managers.Level.SaveScore (Managers.Level.runningLevel, score, lives);		
		AdmobAdsHandler.ShowBannerAds ();
	}

	IEnumerator ShowTapHere ()
	{
		yield return new WaitForSeconds (1f);
			
		GameObject tapLeft = EpicUtils.FindObject (gameObject, "TapLeft");
		if (tapLeft != null) {
			tapLeft.SetActive (true);
			tapLeft.GetComponent<TapHere> ().RunAnimateTap ();
		}

		GameObject tapRight = EpicUtils.FindObject (gameObject, "TapRight");
		if (tapRight != null) {
			tapRight.SetActive (true);
			tapRight.GetComponent<TapHere> ().RunAnimateTap ();
		}				

	}

	/// <summary>
	/// This does its work before the first yield, so the hints hide on the same frame the event
	/// arrives.
	/// </summary>
	IEnumerator HideTapHere ()
	{
		GameObject tapLeft = EpicUtils.FindObject (gameObject, "TapLeft");
		GameObject tapRight = EpicUtils.FindObject (gameObject, "TapRight");

		if (tapLeft != null) {
			tapLeft.SetActive (false);
			tapLeft.GetComponent<TapHere> ().StopAnimateTap ();
		}

		if (tapRight != null) {
			tapRight.SetActive (false);
			tapRight.GetComponent<TapHere> ().StopAnimateTap ();
		}

		yield return null;		
	}

	void OnStartTheCar ()
	{	
		audio.PlayOneShot (goAudio);
		StartCoroutine (StartBackgroundAudio ());
		StartCoroutine (ShowTapHere ());
		// The status is set to running before ReduceTimer starts, because the timer fails the
		// level only while this status holds.
		Managers.Level.UpdateGameStatus (GameStatus.GAME_IS_RUNNING);
		StartCoroutine (ReduceTimer ());
	}

	void OnPlayerHasMoved ()
	{
		StartCoroutine (HideTapHere ());
	}

	void OnGamePaused ()
	{
		if (audio != null) {
			audio.Pause ();
		}

		GameObject pauseScreen = EpicUtils.FindObject (gameObject, "PausedScreen");
		if (pauseScreen != null) {
			pauseScreen.SetActive (true);
		}
	}

	void OnGameResumed ()
	{
		if (audio != null) {
			audio.Play ();
		}

		GameObject pauseScreen = EpicUtils.FindObject (gameObject, "PausedScreen");
		if (pauseScreen != null) {
			pauseScreen.SetActive (false);
		}
	}		
}
