/*
 * Whole levels are driven through the shared scene. Each test reaches the main menu, asks the
 * level manager for a level, runs a frame so the level object exists, and then dresses it by hand
 * with texts, hints, screens, a car, a car body and three passengers, adding the scene controller
 * last. Input goes in through Input.axes and Input.touches. Enemies are boxes moved onto the car
 * body and away again, so each meeting is a new overlap. The assertions read Managers state, text
 * components and the object tree under the game object.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Set by Load and Dress for the level under test. Find searches from game, so Load, or
	/// StartToMainMenu, must run first.
	/// </summary>
	GameObject game, level, car, body;

	/// <summary>
	/// Far enough from the car and its body that a parked enemy overlaps nothing.
	/// </summary>
	static readonly Vector3 Far = new Vector3 (5000f, 5000f);

	/// <summary>
	/// Goes from the main menu to level number, as a level button does.
	/// </summary>
	void Load<TInput, TCar> (int number) where TInput : MonoBehaviour, new() where TCar : PlayerCharacter, new()
	{
		game = StartToMainMenu ();
		// The frame after GoToLevelNumber lets the level object appear before Dress looks it up.
		Managers.Level.GoToLevelNumber (number);
		Host.Frame ();
		Dress<TInput, TCar> ();
	}

	void Load (int number)
	{
		Load<InputController, PlayerCharacter> (number);
	}

	/// <summary>
	/// The level's objects as its prefab holds them, on the placeholder that GameSceneController
	/// loaded.
	/// </summary>
	void Dress<TInput, TCar> () where TInput : MonoBehaviour, new() where TCar : PlayerCharacter, new()
	{
		// The lookup uses "Level" plus runningLevel, so Load(16) dresses Level16.
		level = EpicUtils.FindObject (game, "Level" + Managers.Level.runningLevel);
		level.AddComponent<AudioSource> ();
		foreach (string text in new[] { "LvlText", "LifeText", "Timer" }) {
			// Each of the three texts starts out showing maxTimer. The tests read what the level
			// code writes over it.
			Make (text, level).AddComponent<Text> ().text = string.Empty + Managers.Level.maxTimer;
		}
		foreach (string hint in new[] { "TapLeft", "TapRight" }) {
			// The hint taps start inactive. The boarding test expects both to be active once the
			// car starts.
			GameObject tap = Make (hint, level, false);
			tap.AddComponent<Image> ();
			tap.AddComponent<TapHere> ();
		}
		Make ("PausedScreen", level, false);
		GameObject clear = Make ("LevelClearScreen", level, false);
		clear.AddComponent<LevelClearController> ();
		foreach (string text in new[] { "TimeScoreText", "BonusLifeText", "LevelScoreText", "TotalScoreText" }) {
			Make (text, clear).AddComponent<Text> ();
		}
		foreach (string star in new[] { "BlankStar", "Star1", "Star2", "Star3" }) {
			// The stars start at scale zero. The clear test expects Star3 to grow past 0.5.
			Make (star, clear).transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		GameObject failed = Make ("LevelFailedScreen", level, false);
		failed.AddComponent<LevelFailedController> ();
		Make ("ScoreText", failed).AddComponent<Text> ();
		// The ad button starts hidden inside the failed screen. The ad tests expect that screen to
		// decide whether it shows.
		Make ("BtnWatchAds", failed, false).AddComponent<WatchVideoAdsButton> ();

		car = Make ("Car", level);
		car.AddComponent<TInput> ();
		car.AddComponent<TCar> ();
		body = Make ("CarBody", level);
		// The body sits 10 units above the car, and its 40×20 box is what Hit moves enemies onto.
		body.transform.position = car.transform.position + new Vector3 (0f, 10f);
		body.AddComponent<BoxCollider2D> ().size = new Vector2 (40f, 20f);
		// parentObj ties the body to the car. DriveAlongTrackZero expects the 10-unit offset to
		// hold as the car moves.
		Set (body.AddComponent<CarBodyController> (), "parentObj", car);
		for (int i = 1; i <= 3; i++) {
			GameObject people = Make ("P" + i, level);
			// Passengers start 60 units left of the car. The boarding test expects P1, P2 and P3
			// to become children of the car in turn.
			people.transform.position = car.transform.position - new Vector3 (60f, 0f);
			people.AddComponent<SpriteRenderer> ();
			people.AddComponent<PeopleSprite> ();
			PeopleCharacter character = people.AddComponent<PeopleCharacter> ();
			Set (character, "offset", 60f);
			Set (character, "offsetXOut", -80f);
			Set (character, "parent", car);
		}
		// Added last, so the level's contents are already in place when it is attached.
		level.AddComponent<SceneController> ();
	}

	/// <summary>
	/// Runs until P3 is aboard and the car starts.
	/// </summary>
	static void StartTheCar ()
	{
		// P1 boards by about 2.1 s, P2 by 2.6 s and P3 by 3.1 s, when the status turns to running.
		Host.Run (3.1f);
	}

	GameObject Find (string name)
	{
		return EpicUtils.FindObject (game, name);
	}

	string TextOf (string name)
	{
		return Find (name).GetComponent<Text> ().text;
	}

	GameObject Enemy (string tag)
	{
		// A child of the level, so it goes with it. The tag picks the kind: "Enemies" costs a
		// passenger, while "Direction" turns the yeti hand.
		GameObject enemy = Make ("Enemy", level);
		enemy.tag = tag;
		enemy.transform.position = Far;
		enemy.AddComponent<BoxCollider2D> ().size = new Vector2 (10f, 10f);
		return enemy;
	}

	/// <summary>
	/// The enemy meets the car body, then leaves it.
	/// </summary>
	void Hit (GameObject enemy)
	{
		// One frame overlapping, which raises one OnTriggerEnter2D pair. Then one frame apart, so
		// the next Hit counts as a new overlap rather than a continued one.
		enemy.transform.position = body.transform.position;
		Host.Frame ();
		enemy.transform.position = Far;
		Host.Frame ();
	}

	[Fact]
	public void TheLevelStartsWhenItsPassengersAreAboard ()
	{
		Load (1);
		Host.Frame ();
		Assert.Equal ("Lvl1", TextOf ("LvlText"));
		Assert.Equal ("Lives 3", TextOf ("LifeText"));

		Host.Run (2.1f);
		Assert.Same (car.transform, Find ("P1").transform.parent);
		Assert.NotSame (car.transform, Find ("P2").transform.parent);
		Host.Run (0.5f);
		Assert.Same (car.transform, Find ("P2").transform.parent);
		Assert.NotSame (car.transform, Find ("P3").transform.parent);
		// With P3 not yet aboard the status still reads GAME_IS_OVER. It is running once all three
		// are in.
		Assert.Equal (GameStatus.GAME_IS_OVER, Managers.Level.gameStatus);

		Host.Run (0.5f);
		Assert.Same (car.transform, Find ("P3").transform.parent);
		Assert.Equal (GameStatus.GAME_IS_RUNNING, Managers.Level.gameStatus);
		Host.Run (1.1f);
		// The timer is expected to count down from 60 in whole seconds.
		Assert.Equal ("59", TextOf ("Timer"));
		Assert.True (Find ("TapLeft").activeSelf);
		Assert.True (Find ("TapRight").activeSelf);
	}

	/// <summary>
	/// Level 1 rides track 0, whose first points are (3, 694), (60, 694), (176, 694).
	/// </summary>
	void DriveAlongTrackZero ()
	{
		// Track y is flipped against the screen height: 694 becomes 576 - 694 = -118.
		Vector3 first = new Vector3 (3f, 576f - 694f);
		Input.axes ["Horizontal"] = 1f;
		// Holding the axis before the start does nothing. After a second the car is at the first
		// point.
		Host.Run (1f);
		AssertNear (first, car.transform.position);

		// By now the car has started and the held axis has moved it more than 20 units. The
		// TapLeft hint can no longer be found.
		Host.Run (2.1f);
		Input.axes ["Horizontal"] = 0f;
		Host.Frame ();
		Vector3 moved = car.transform.position;
		Assert.True (moved.x > first.x + 20f, "the car moved on after the start: " + moved);
		Assert.Null (Find ("TapLeft"));

		Input.axes ["Horizontal"] = 1f;
		Host.Run (0.5f);
		// Half a second at full axis covers 100 units on the flat first stretch, where y stays at
		// 694.
		AssertNear (moved + new Vector3 (100f, 0f), car.transform.position);
		AssertNear (car.transform.position, Find ("P1").transform.position);
		AssertNear (car.transform.position + new Vector3 (0f, 10f), body.transform.position);

		Input.axes ["Horizontal"] = -1f;
		// Two seconds backwards would pass x 3 by far, so the car must stop at the first point.
		Host.Run (2f);
		AssertNear (first, car.transform.position);
	}

	[Fact]
	public void TheAxisDrivesTheCarAlongItsTrackOnlyOnceItStarts ()
	{
		Load (1);
		DriveAlongTrackZero ();
	}

	[Fact]
	public void TheCarsOfLevelsEightAndElevenDriveTheSameWay ()
	{
		// The level-8 and level-11 car and input classes face the same drive on level 1.
		// Host.Clear resets the scene between the two.
		Load<InputController08, PlayerCharacter08> (1);
		DriveAlongTrackZero ();
		Host.Clear ();
		Load<InputController11, PlayerCharacter11> (1);
		DriveAlongTrackZero ();
	}

	[Fact]
	public void ATouchRightOfTheMiddleDrivesForwardAndLeftOfItBack ()
	{
		Load (1);
		StartTheCar ();
		// x 800 is right of the middle of the 1024-wide screen, and half a second forward from 3
		// reaches 103. x 100 then drives back 50 in a quarter second.
		Input.touches = new[] { new Touch { position = new Vector2 (800f, 100f) } };
		Host.Run (0.5f);
		AssertNear (new Vector3 (103f, 576f - 694f), car.transform.position);
		Input.touches = new[] { new Touch { position = new Vector2 (100f, 100f) } };
		Host.Run (0.25f);
		AssertNear (new Vector3 (53f, 576f - 694f), car.transform.position);
	}

	[Fact]
	public void EachHitTakesAPassengerAndTheLastFailsTheLevel ()
	{
		Load (1);
		GameObject enemy = Enemy ("Enemies");
		StartTheCar ();

		// The first hit drops health from 3 to 2 and takes P3, the last aboard, off the car. 3.1 s
		// later P3 is gone.
		Hit (enemy);
		Assert.Equal (2, Managers.Player.health);
		Assert.NotSame (car.transform, Find ("P3").transform.parent);
		Assert.Same (car.transform, Find ("P2").transform.parent);
		Host.Run (3.1f);
		Assert.Null (Find ("P3"));

		Hit (enemy);
		Hit (enemy);
		// The third hit leaves no one aboard. The failed screen shows about a second later,
		// together with the banner ad.
		Assert.Equal (0, Managers.Player.health);
		Assert.NotSame (car.transform, Find ("P1").transform.parent);
		Assert.Equal (GameStatus.GAME_IS_OVER, Managers.Level.gameStatus);
		Assert.False (Find ("LevelFailedScreen").activeSelf);
		Host.Run (1.1f);
		Assert.True (Find ("LevelFailedScreen").activeSelf);
		Assert.True (AdmobAdsHandler.isBannerShown);
	}

	[Fact]
	public void HitsCountOnlyWhileTheGameRuns ()
	{
		Load (1);
		GameObject enemy = Enemy ("Enemies");
		Host.Run (1f);
		// A hit before the start, one while paused and one after LevelFailed must all leave health
		// at 3.
		Hit (enemy);
		StartTheCar ();
		Managers.Level.PauseGame (true);
		Hit (enemy);
		Managers.Level.PauseGame (false);
		Assert.Equal (3, Managers.Player.health);

		Managers.Level.LevelFailed ();
		Hit (enemy);
		Assert.Equal (3, Managers.Player.health);
	}

	[Fact]
	public void ADirectionMarkerTurnsTheYetiHandOnceAndCostsNoLife ()
	{
		Load (1);
		// Tagged "Direction", so each meeting turns the yeti hand and costs no life.
		GameObject marker = Enemy ("Direction");
		GameObject yeti = Make ("YetiHand", level);
		yeti.AddComponent<YetiHand> ();
		StartTheCar ();

		double before = Angle (yeti.transform);
		Hit (marker);
		Host.Run (1f);
		Hit (marker);
		Host.Run (1f);
		// Turned back by 20 degrees a second for a little over 2 seconds.
		Assert.InRange (Angle (yeti.transform) - before, -42, -40);
		Assert.Equal (3, Managers.Player.health);
	}

	[Fact]
	public void RunningOutOfTimeFailsTheLevel ()
	{
		game = StartToMainMenu ();
		// Load's steps are written out here so that maxTimer can be set to 2 between the menu and
		// the level load.
		Managers.Level.maxTimer = 2;
		Managers.Level.GoToLevelNumber (1);
		Host.Frame ();
		Dress<InputController, PlayerCharacter> ();
		StartTheCar ();

		// The 2-second timer is still running at 1.5 s and over by 2.1 s. The failed screen
		// follows about a second later.
		Host.Run (1.5f);
		Assert.Equal (GameStatus.GAME_IS_RUNNING, Managers.Level.gameStatus);
		Host.Run (0.6f);
		Assert.Equal (GameStatus.GAME_IS_OVER, Managers.Level.gameStatus);
		Host.Run (1f);
		Assert.True (Find ("LevelFailedScreen").activeSelf);
	}

	[Fact]
	public void ClearingALevelScoresSavesAndShowsTheClearScreen ()
	{
		// Level 16 rides track 15, the shortest.
		Load (16);
		// Speed 1000 makes the shortest track quick to clear.
		Set (car.GetComponent<PlayerCharacter> (), "speed", 1000f);
		Managers.Level.totalScore = 10;
		StartTheCar ();

		Input.axes ["Horizontal"] = 1f;
		string secondsLeft = TextOf ("Timer");
		while (Managers.Level.gameStatus == GameStatus.GAME_IS_RUNNING) {
			// Read before each frame, so it holds the last timer text shown while the game still
			// ran.
			secondsLeft = TextOf ("Timer");
			Host.Frame ();
		}
		// Seconds left times 3. For example, 50 seconds left gives 150, added to the preset 10.
		int levelScore = int.Parse (secondsLeft) * 3;
		Assert.Equal (10 + levelScore, Managers.Level.totalScore);
		// All three lives are kept. curLevel advances to 17 and is written to gamestate.txt in
		// this test's save folder.
		Assert.Equal (3, Managers.Level.levelLifeDict ["Lvl16"]);
		Assert.Equal (17, Managers.Level.curLevel);
		Assert.Contains ("curLevel 17", File.ReadAllLines (Path.Combine (saveFolder, "gamestate.txt")));

		// The passengers get off first, then the clear screen and the stars show, and last the
		// score texts.
		Host.Run (2.1f);
		Assert.NotSame (car.transform, Find ("P1").transform.parent);
		Host.Run (1f);
		Assert.True (Find ("LevelClearScreen").activeSelf);
		Host.Run (1f);
		Assert.True (Find ("Star3").transform.localScale.x > 0.5f);
		Assert.Equal (secondsLeft, TextOf ("TimeScoreText"));
		Host.Run (3f);
		Assert.Equal ("3", TextOf ("BonusLifeText"));
		Assert.Equal (string.Empty + levelScore, TextOf ("LevelScoreText"));
		Assert.Equal (string.Empty + Managers.Level.totalScore, TextOf ("TotalScoreText"));
	}

	[Fact]
	public void TheNextLevelButtonGoesOnAndAfterTheLastCompletesTheGame ()
	{
		Load (1);
		// Next from level 1 replaces Level1 with Level2 under game, after a frame. With
		// runningLevel 20, Next goes to GameOver instead.
		Make ("BtnNext", level).AddComponent<GoToNextLevelButton> ().GoToNextLevel ();
		Host.Frame ();
		Assert.Equal (new[] { "Level2" }, Children (game));

		Managers.Level.runningLevel = 20;
		Make ("BtnNext", Find ("Level2")).AddComponent<GoToNextLevelButton> ().GoToNextLevel ();
		Host.Frame ();
		Assert.Equal (new[] { "GameOver" }, Children (game));
	}

	[Fact]
	public void HomeFromAPausedLevelShowsTheMainMenuUnpaused ()
	{
		Load (1);
		StartTheCar ();
		Managers.Level.PauseGame (true);
		// Home while paused must also clear the pause and set the time scale back to 1.
		Make ("BtnHome", level).AddComponent<HomeButton> ().GoToMainMenu ();
		Host.Frame ();
		Assert.Equal (new[] { "MainMenu" }, Children (game));
		Assert.False (Managers.Level.isPaused);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TryAgainUnpausesAndRestartsWithNoBonus ()
	{
		Load (1);
		StartTheCar ();
		// TryAgain must restart Level1 unpaused and drop the bonus set here.
		Managers.Level.lifeBonus = 1;
		Managers.Level.PauseGame (true);
		Make ("BtnTryAgain", level).AddComponent<TryAgainButton> ().TryAgain ();
		Host.Frame ();
		Assert.Equal (new[] { "Level1" }, Children (game));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0, Managers.Level.lifeBonus);
	}

	[Fact]
	public void AWatchedAdRestartsTheFailedLevelWithABonusLife ()
	{
		Load (1);
		Managers.Level.totalScore = 77;
		StartTheCar ();
		Managers.Level.LevelFailed ();
		Host.Run (1.1f);
		// ScoreText shows totalScore, and the ad button shows when an ad is ready.
		Assert.Equal ("77", TextOf ("ScoreText"));
		Assert.True (Find ("BtnWatchAds").activeSelf);

		Find ("BtnWatchAds").GetComponent<WatchVideoAdsButton> ().watchVideoAds ();
		Host.Frame ();
		// Two frames for Level1 to be loaded again. It comes back bare, so Dress fills it before
		// the next checks.
		Host.Frame ();
		Assert.Equal (new[] { "Level1" }, Children (game));
		Dress<InputController, PlayerCharacter> ();
		Host.Frame ();
		Assert.Equal ("Lives 4", TextOf ("LifeText"));

		GameObject enemy = Enemy ("Enemies");
		StartTheCar ();
		Hit (enemy);
		Assert.Equal (3, Managers.Player.health);
		// With four lives, the first hit leaves 3 and keeps P3 aboard. The second drops health to
		// 2.
		Assert.Same (car.transform, Find ("P3").transform.parent);
		Hit (enemy);
		Assert.Equal (2, Managers.Player.health);
	}

	[Fact]
	public void WithNoAdLoadedTheFailedScreenHidesTheButtonAndRequestsOne ()
	{
		Load (1);
		// Watching an ad and then clearing HasWatchedRewardedAds leaves none loaded. The failed
		// screen must hide the button and request one.
		SelvatroAds.ShowRewarded ();
		SelvatroAds.HasWatchedRewardedAds = false;
		StartTheCar ();
		Managers.Level.LevelFailed ();
		Host.Run (1.1f);
		Assert.False (Find ("BtnWatchAds").activeSelf);
		Assert.True (SelvatroAds.IsRewardedAdsAvailable ());
	}

	[Fact]
	public void PauseHoldsTheTimerUntilTheNextTap ()
	{
		Load (1);
		Sprite pauseSprite = new Sprite (), playSprite = new Sprite ();
		GameObject button = Make ("BtnPause", level);
		button.AddComponent<Image> ();
		PauseButton pause = button.AddComponent<PauseButton> ();
		Set (pause, "PauseSprite", pauseSprite);
		Set (pause, "PlaySprite", playSprite);
		StartTheCar ();

		// PauseGame toggles. The first call freezes the timer text, shows PausedScreen and sets
		// PlaySprite; the second resumes and sets PauseSprite.
		pause.PauseGame ();
		string timer = TextOf ("Timer");
		Host.Run (3f);
		Assert.Equal (timer, TextOf ("Timer"));
		Assert.True (Find ("PausedScreen").activeSelf);
		Assert.Same (playSprite, button.GetComponent<Image> ().sprite);

		pause.PauseGame ();
		Host.Run (1.1f);
		Assert.NotEqual (timer, TextOf ("Timer"));
		Assert.False (Find ("PausedScreen").activeSelf);
		Assert.Same (pauseSprite, button.GetComponent<Image> ().sprite);
	}

	[Fact]
	public void ThePlayButtonAlwaysResumes ()
	{
		Load (1);
		StartTheCar ();
		PlayButton play = Make ("BtnPlay", level).AddComponent<PlayButton> ();
		Managers.Level.PauseGame (true);
		// Called twice, it still leaves the game running, so it resumes rather than toggling.
		play.PlayGame ();
		play.PlayGame ();
		Assert.False (Managers.Level.isPaused);
		Assert.Equal (GameStatus.GAME_IS_RUNNING, Managers.Level.gameStatus);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TheVolumeButtonTogglesMute ()
	{
		Load (1);
		Sprite muteSprite = new Sprite (), noMuteSprite = new Sprite ();
		GameObject button = Make ("BtnVolume", level);
		button.AddComponent<Image> ();
		VolumeButton volume = button.AddComponent<VolumeButton> ();
		Set (volume, "MuteSprite", muteSprite);
		Set (volume, "NoMuteSprite", noMuteSprite);

		// Each call flips isVolumeMute, sets the listener volume to 0 or 1, and swaps the button
		// sprite to match.
		volume.mute ();
		Assert.True (Managers.Level.isVolumeMute);
		Assert.Equal (0f, AudioListener.volume);
		Assert.Same (muteSprite, button.GetComponent<Image> ().sprite);
		volume.mute ();
		Assert.Equal (1f, AudioListener.volume);
		Assert.Same (noMuteSprite, button.GetComponent<Image> ().sprite);
	}
}
