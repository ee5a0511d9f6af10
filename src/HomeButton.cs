/*
 * Button handler that forwards a click to the level manager's main-menu call.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour 
{
	public void GoToMainMenu()
	{
		Managers.Level.GoToMainMenu ();
	}
}
