/*
 * Finds SettingsDialog by searching from the root object and activates it if present.
 */
using UnityEngine;

public class SettingButton: MonoBehaviour
{
	/// <summary>
	/// Shows the game settings.
	/// </summary>
	public void ShowGameSettings()
	{
		GameObject objSettingsDialog = EpicUtils.FindObject (gameObject.transform.root.gameObject, "SettingsDialog");
		if (objSettingsDialog != null) {
			objSettingsDialog.SetActive (true);
		}
	}
}
