/*
 * Toggles the level manager's pause state on click and shows the play sprite while paused, the
 * pause sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour 
{
	[SerializeField]
	private Sprite PauseSprite;

	[SerializeField]
	private Sprite PlaySprite;

	public void PauseGame()
	{
		bool isPaused = !Managers.Level.isPaused;

		Managers.Level.PauseGame (isPaused);
		ChangePauseSprite (isPaused);
	}

	void ChangePauseSprite(bool isPaused)
	{
		GetComponent<Image> ().sprite = (isPaused) ? PlaySprite : PauseSprite;
	}


}
