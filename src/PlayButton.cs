/*
 * Unpauses the game through the level manager when clicked.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour 
{
	public void PlayGame()
	{
		Managers.Level.PauseGame (false);
	}
}
