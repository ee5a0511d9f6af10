using UnityEngine;

public class TryAgainButton : MonoBehaviour 
{
	public void TryAgain()
	{
		// if paused, we need to unpause so the game can properly show/clear childrens
		bool isPaused = !Managers.Level.isPaused;
		if (!isPaused) {
			Managers.Level.PauseGame (isPaused);
		}

		// A life bonus of 0 marks an ordinary retry; the ad reward path passes 1.
		Managers.Level.RestartCurrent(0);
	}
}
