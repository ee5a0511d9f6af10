// The start: does the host's part and no more. It builds the first scene, one object holding the
// managers and the startup scripts, runs the engine stand-in's frames at 60 a second for a few
// seconds of game time, and prints each screen that GameSceneController shows.
using System;
using System.Collections.Generic;
using UnityEngine;

GameObject game = new GameObject ("Game");
game.SetActive (false);
game.AddComponent<Managers> ();
game.AddComponent<LevelManager> ();
game.AddComponent<PlayerManager> ();
game.AddComponent<DataManager> ();
GameSceneController scenes = game.AddComponent<GameSceneController> ();
game.AddComponent<StartupController> ();
game.AddComponent<Fading> ();
game.SetActive (true);

HashSet<Transform> shown = new HashSet<Transform> ();
for (int frame = 0; frame < 4 * 60; frame++) {
	Host.Frame ();
	foreach (Transform screen in scenes.transform) {
		if (shown.Add (screen)) {
			Console.WriteLine ("Screen: " + screen.gameObject.name);
		}
	}
}
