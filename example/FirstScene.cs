using UnityEngine;

/// <summary>
/// The first scene, as the engine would load it: one object holding the managers, the screens'
/// controller and the startup scripts, all awake together.
/// </summary>
public static class FirstScene
{
	public static GameObject Build ()
	{
		GameObject game = new GameObject ("Game");
		game.SetActive (false);
		game.AddComponent<Managers> ();
		game.AddComponent<LevelManager> ();
		game.AddComponent<PlayerManager> ();
		game.AddComponent<DataManager> ();
		game.AddComponent<GameSceneController> ();
		game.AddComponent<StartupController> ();
		game.AddComponent<Fading> ();
		game.SetActive (true);
		return game;
	}
}
