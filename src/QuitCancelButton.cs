/*
 * Cancels quitting: from the root it shows TapToPlay again and hides the exit dialog if found,
 * undoing the quit button's changes.
 */
using UnityEngine;

public class QuitCancelButton : MonoBehaviour 
{
	public void Cancel()
	{
		GameObject objTapToPlay = EpicUtils.FindObject (gameObject.transform.root.gameObject, "TapToPlay");
		objTapToPlay.SetActive (true);

		GameObject objQuitDialog = EpicUtils.FindObject (gameObject.transform.root.gameObject, "ExitDialog");
		if (objQuitDialog != null) {
			objQuitDialog.SetActive (false);
		}
	}
}
