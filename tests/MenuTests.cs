/*
 * Drives the menu flow through broadcast messages, simulated mouse, touch and key input, and
 * direct button calls, then checks which screen is the game object's only child after each frame.
 * The Dress helpers add the pieces each screen's prefab would hold to a screen that is already
 * shown, so a test must reach that screen before dressing it. Level progress is seeded on
 * Managers.Level before level select is dressed, because the expected stars and locks depend on
 * it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void EachScreenReplacesTheOneBefore ()
	{
		// Each assertion compares the whole child list, so a screen left beside its replacement
		// fails the test.
		GameObject game = StartToMainMenu ();
		Assert.Equal (new[] { "MainMenu" }, Children (game));

		Messenger.Broadcast ("LEVEL_SELECT_SCREEN");
		Host.Frame ();
		Assert.Equal (new[] { "LevelSelection" }, Children (game));

		// The Transition child is expected straight after the broadcast, before any frame runs;
		// Level2 replaces it only after the next frame.
		Messenger<int, int>.Broadcast ("LOAD_LEVEL_SCREEN", 2, 0);
		Assert.Contains ("Transition", Children (game));
		Host.Frame ();
		Assert.Equal (new[] { "Level2" }, Children (game));

		Messenger.Broadcast ("GAME_COMPLETE");
		Host.Frame ();
		Assert.Equal (new[] { "GameOver" }, Children (game));
	}

	/// <summary>
	/// The main menu as its prefab holds it: TapToPlay with a collider, a hidden ExitDialog.
	/// </summary>
	GameObject DressMainMenu (GameObject game)
	{
		// The screen must already be a child of the game, so call this only after the main menu is
		// shown.
		GameObject menu = EpicUtils.FindObject (game, "MainMenu");
		menu.AddComponent<MainMenuController> ();
		GameObject tapToPlay = Make ("TapToPlay", menu);
		tapToPlay.transform.position = new Vector3 (512f, 200f);
		// With a zero offset, the 300 by 80 box centred at (512, 200) spans x 362 to 662 and y 160
		// to 240.
		tapToPlay.AddComponent<BoxCollider2D> ().size = new Vector2 (300f, 80f);
		// The dialog starts inactive so that the back key and Quit tests can show it is switched
		// on.
		Make ("ExitDialog", menu, false);
		Host.Frame ();
		return menu;
	}

	[Fact]
	public void AClickOnTapToPlayOpensLevelSelectAndElsewhereDoesNothing ()
	{
		GameObject game = StartToMainMenu ();
		DressMainMenu (game);

		// The point (100, 500) lies outside the TapToPlay box, so the main menu must stay.
		Input.mousePosition = new Vector3 (100f, 500f);
		Input.mouseButtonsDown.Add (0);
		Host.Frame ();
		Assert.Equal (new[] { "MainMenu" }, Children (game));

		// The point (600, 220) lies inside the box (x 362 to 662, y 160 to 240), so one press
		// opens level select.
		Input.mousePosition = new Vector3 (600f, 220f);
		Input.mouseButtonsDown.Add (0);
		Host.Frame ();
		Assert.Equal (new[] { "LevelSelection" }, Children (game));
	}

	[Fact]
	public void ATouchOnTapToPlayOpensLevelSelect ()
	{
		GameObject game = StartToMainMenu ();
		DressMainMenu (game);

		// The point (400, 190) is inside the box, and a touch in its Began phase is enough to open
		// level select.
		Input.touches = new[] { new Touch { position = new Vector2 (400f, 190f), phase = TouchPhase.Began } };
		Host.Frame ();
		Assert.Equal (new[] { "LevelSelection" }, Children (game));
	}

	[Fact]
	public void TheBackKeyHidesTapToPlayAndShowsTheExitDialog ()
	{
		GameObject game = StartToMainMenu ();
		GameObject menu = DressMainMenu (game);

		Input.keysDown.Add (KeyCode.Escape);
		Host.Frame ();
		Assert.False (EpicUtils.FindObject (menu, "TapToPlay").activeSelf);
		Assert.True (EpicUtils.FindObject (menu, "ExitDialog").activeSelf);
	}

	[Fact]
	public void TheStartButtonOpensLevelSelect ()
	{
		GameObject game = StartToMainMenu ();
		GameObject menu = DressMainMenu (game);

		// The button is called directly, so the screen change rests on its own call and not on
		// input handling.
		Make ("BtnStart", menu).AddComponent<MainMenuButton> ().StartGame ();
		Host.Frame ();
		Assert.Equal (new[] { "LevelSelection" }, Children (game));
	}

	[Fact]
	public void TheSettingsButtonShowsTheSettingsDialog ()
	{
		GameObject game = StartToMainMenu ();
		GameObject menu = DressMainMenu (game);
		GameObject settings = Make ("SettingsDialog", menu, false);

		Make ("BtnSettings", menu).AddComponent<SettingButton> ().ShowGameSettings ();
		// No frame runs, so the dialog has to be shown within the call itself.
		Assert.True (settings.activeSelf);
	}

	[Fact]
	public void QuitShowsTheExitDialogAndCancelUndoesIt ()
	{
		GameObject game = StartToMainMenu ();
		GameObject menu = DressMainMenu (game);
		GameObject tapToPlay = EpicUtils.FindObject (menu, "TapToPlay");
		GameObject exitDialog = EpicUtils.FindObject (menu, "ExitDialog");

		Make ("BtnQuit", menu).AddComponent<MainMenuButton> ().QuitGame ();
		Assert.False (tapToPlay.activeSelf);
		Assert.True (exitDialog.activeSelf);

		Make ("BtnCancel", exitDialog).AddComponent<QuitCancelButton> ().Cancel ();
		Assert.True (tapToPlay.activeSelf);
		Assert.False (exitDialog.activeSelf);
	}

	[Fact]
	public void TheLeaderboardButtonsSignInAndShowTheBoardWithTheTotalScore ()
	{
		GameObject game = StartToMainMenu ();
		GameObject menu = DressMainMenu (game);
		Managers.Level.totalScore = 250;

		MainMenuButton button = Make ("BtnLeaderboard", menu).AddComponent<MainMenuButton> ();
		// The board line is expected to carry the total score of 250 that was set just before.
		Assert.Contains ("Leaderboard YOUR_LEADERBOARD_ID: 250", Output (button.ShowLeaderboard));

		Managers.Level.totalScore = 300;
		RankButton rank = Make ("BtnRank", menu).AddComponent<RankButton> ();
		// The rank button is expected to print 250 even after the total has been set to 300.
		Assert.Contains ("Leaderboard YOUR_LEADERBOARD_ID: 250", Output (rank.ShowLeaderboard));
	}

	[Fact]
	public void TheRateButtonOpensTheStorePage ()
	{
		GameObject game = StartToMainMenu ();
		MainMenuButton button = Make ("BtnRate", DressMainMenu (game)).AddComponent<MainMenuButton> ();
		Assert.Contains ("market://details?id=", Output (button.RateGame));
	}

	[Fact]
	public void BothControllersGiveEachPathInTheTopDownFrame ()
	{
		FirstScene.Build ();
		foreach (MonoBehaviour controller in new MonoBehaviour[] {
			Make ("MainMenu").AddComponent<MainMenuController> (),
			Make ("Level1").AddComponent<SceneController> ()
		}) {
			controller.transform.position = new Vector3 (5f, 10f);
			GameObject path = Make ("Path", controller.gameObject);
			path.AddComponent<EdgeCollider2D> ().points = new[] { new Vector2 (0f, 0f), new Vector2 (20.7f, 50.2f) };
			// Each collider gives one hashtable entry, in the order they were added.
			path.AddComponent<EdgeCollider2D> ().points = new[] { new Vector2 (-10f, 600f) };

			Hashtable tracks = controller is SceneController scene ? scene.GetTracks () : ((MainMenuController)controller).GetTracks ();
			// The expected values fit adding the controller position, flipping y against 576 and
			// dropping the fraction: (20.7, 50.2) becomes (25.7, 60.2), then x 25 and y 576 - 60.2
			// = 515.8, kept as 515.
			Assert.Equal (new[,] { { 5, 566 }, { 25, 515 } }, tracks [0]);
			Assert.Equal (new[,] { { -5, -34 } }, tracks [1]);
		}
	}

	/// <summary>
	/// The level select screen as its prefab holds it: Lvl1 to Lvl20, each an Image with a child
	/// "Image".
	/// </summary>
	LevelSelectController DressLevelSelection (GameObject game)
	{
		GameObject screen = EpicUtils.FindObject (game, "LevelSelection");
		LevelSelectController controller = screen.AddComponent<LevelSelectController> ();
		// The six sprite fields are filled by name, and each sprite is named after its field so
		// that the assertions can read them back.
		foreach (string sprite in new[] { "openLevel", "closeLevel", "emptyStar", "oneStar", "twoStar", "threeStar" }) {
			Set (controller, sprite, new Sprite { name = sprite });
		}
		for (int i = 1; i <= 20; i++) {
			GameObject level = Make ("Lvl" + i, screen);
			level.AddComponent<Image> ();
			Make ("Image", level).AddComponent<Image> ();
			level.AddComponent<LevelButton> ();
			// Buttons are numbered 1 to 20 to match their Lvl names.
			Set (level.GetComponent<LevelButton> (), "level", i);
		}
		Host.Frame ();
		return controller;
	}

	[Fact]
	public void LevelSelectShowsTheStarsOfTheSavedLivesAndHidesLockedLevels ()
	{
		GameObject game = StartToMainMenu ();
		Managers.Level.curLevel = 3;
		Managers.Level.levelLifeDict ["Lvl1"] = 3;
		Managers.Level.levelLifeDict ["Lvl2"] = 1;
		Messenger.Broadcast ("LEVEL_SELECT_SCREEN");
		DressLevelSelection (game);

		string[] sprites = new string[4];
		for (int i = 0; i < 4; i++) {
			sprites [i] = EpicUtils.FindObject (game, "Lvl" + (i + 1)).GetComponent<Image> ().sprite?.name;
		}
		// With curLevel 3, Lvl1's 3 lives give threeStar and Lvl2's 1 life gives oneStar, Lvl3 has
		// no entry and gets emptyStar, and locked Lvl4 keeps no sprite.
		Assert.Equal (new[] { "threeStar", "oneStar", "emptyStar", null }, sprites);
		Assert.Equal (1f, EpicUtils.FindObject (EpicUtils.FindObject (game, "Lvl3"), "Image").GetComponent<Image> ().color.a);
		Assert.Equal (0f, EpicUtils.FindObject (EpicUtils.FindObject (game, "Lvl4"), "Image").GetComponent<Image> ().color.a);
	}

	[Fact]
	public void ALevelButtonOpensOnlyAnUnlockedLevel ()
	{
		GameObject game = StartToMainMenu ();
		Managers.Level.curLevel = 3;
		Messenger.Broadcast ("LEVEL_SELECT_SCREEN");
		DressLevelSelection (game);

		// Level 4 is above curLevel 3, so the press must leave level select in place.
		EpicUtils.FindObject (game, "Lvl4").GetComponent<LevelButton> ().GoToLevel ();
		Host.Frame ();
		Assert.Equal (new[] { "LevelSelection" }, Children (game));

		EpicUtils.FindObject (game, "Lvl3").GetComponent<LevelButton> ().GoToLevel ();
		Host.Frame ();
		Assert.Equal (new[] { "Level3" }, Children (game));
		Assert.Equal (3, Managers.Level.runningLevel);
	}
}
