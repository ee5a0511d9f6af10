/*
 * Toggles the level manager's mute flag on click and shows the mute sprite while muted, the
 * unmuted sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeButton : MonoBehaviour 
{
	[SerializeField]
	private Sprite MuteSprite;

	[SerializeField]
	private Sprite NoMuteSprite;

	public void mute()
	{
		bool isMute = !Managers.Level.isVolumeMute;

		Managers.Level.MuteGameVolume (isMute);
		ChangeMuteSprite (isMute);
	}

	void ChangeMuteSprite(bool isMute)
	{
		GetComponent<Image> ().sprite = (isMute) ? MuteSprite : NoMuteSprite;
	}
}
