// The start: does the host's part and no more. It builds the first scene, runs the engine
// stand-in's frames at 60 a second for a few seconds of game time, and prints each screen that
// GameSceneController shows.
using System;
using System.Collections.Generic;
using UnityEngine;

Transform screens = FirstScene.Build ().GetComponent<GameSceneController> ().transform;
HashSet<Transform> shown = new HashSet<Transform> ();
for (int frame = 0; frame < 4 * 60; frame++) {
	Host.Frame ();
	foreach (Transform screen in screens) {
		if (shown.Add (screen)) {
			Console.WriteLine ("Screen: " + screen.gameObject.name);
		}
	}
}
