/*
 * Checks that building the first scene reads the save file into Managers.Level and fades from a
 * loading screen to the main menu. It also checks that a score saved in one run is read back by a
 * fresh build after Host.Clear.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartLoadsTheSavedProgressFadesAndShowsTheMainMenu ()
	{
		// Each line is a key and a number: the open level, the total score and the lives kept per
		// level.
		File.WriteAllLines (Path.Combine (saveFolder, "gamestate.txt"), new[] { "curLevel 4", "totalScore 250", "Lvl1 3", "Lvl2 2", "Lvl3 1" });
		GameObject game = FirstScene.Build ();
		Fading fading = game.GetComponent<Fading> ();

		Host.Frame ();
		Assert.Equal (new[] { "LoadingScreen" }, Children (game));
		Assert.Equal (4, Managers.Level.curLevel);
		Assert.Equal (250, Managers.Level.totalScore);
		Assert.Equal (2, Managers.Level.levelLifeDict ["Lvl2"]);

		// The fade is expected to stay at 0 through the first 0.9 and to reach 1, with the main
		// menu shown, after the next 1.
		Host.Run (0.9f);
		Assert.Equal (0f, Get<float> (fading, "alpha"));
		Host.Run (1f);
		Assert.Equal (1f, Get<float> (fading, "alpha"));
		Assert.Equal (new[] { "MainMenu" }, Children (game));
	}

	[Fact]
	public void WhatSaveScoreSavesANewStartReadsBack ()
	{
		FirstScene.Build ();
		Host.Frame ();
		// Nothing saved yet: the first level alone is open.
		Assert.Equal (1, Managers.Level.curLevel);
		// Clearing level 1 with 120 points and 2 lives is expected to open level 2, set the total
		// to 120 and store 2 for Lvl1.
		Managers.Level.SaveScore (1, 120, 2);

		Host.Clear ();
		FirstScene.Build ();
		Host.Frame ();
		Assert.Equal (2, Managers.Level.curLevel);
		Assert.Equal (120, Managers.Level.totalScore);
		Assert.Equal (2, Managers.Level.levelLifeDict ["Lvl1"]);
	}
}
