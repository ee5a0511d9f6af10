/*
 * Menu button handlers. Start broadcasts the level-select event. The leaderboard button signs in
 * through Social and, on success, saves the score and then shows the Play Games leaderboard. Rate
 * opens a store page, and quit hides TapToPlay and shows the exit dialog.
 */
using UnityEngine;
using GooglePlayGames;

public class MainMenuButton: MonoBehaviour
{
	public void StartGame()
	{
		Messenger.Broadcast ("LEVEL_SELECT_SCREEN");
	}

	public void ShowLeaderboard()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Managers.Level.SaveGameScore();

				PlayGamesPlatform.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
			}
		});

	}

	public void RateGame()
	{
		// opens the store page so the player can rate the game
		Application.OpenURL("market://details?id=com.obbevel.games.epicride");
	}

	public void QuitGame()
	{
		// Both lookups start from the root so objects outside this button's branch are found.
		GameObject objTapToPlay = EpicUtils.FindObject (gameObject.transform.root.gameObject, "TapToPlay");
		objTapToPlay.SetActive (false);

		GameObject objQuitDialog = EpicUtils.FindObject (gameObject.transform.root.gameObject, "ExitDialog");
		if (objQuitDialog != null) {
			objQuitDialog.SetActive (true);
		}
	}
}
