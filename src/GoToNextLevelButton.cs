/*
 * Button handler that forwards a click to the level manager's next-level call.
 */
using UnityEngine;

public class GoToNextLevelButton : MonoBehaviour 
{
	public void GoToNextLevel()
	{
		Managers.Level.GoToNext ();
	}
}
