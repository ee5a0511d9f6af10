/*
 * Opens the serialized level on click, but only when it lies between 1 and the level manager's
 * curLevel.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour 
{
	[SerializeField]
	private int level;

	public void GoToLevel()
	{
		if (level > 0 && level <= Managers.Level.curLevel) {
			Managers.Level.GoToLevelNumber (level);
		}
	}

}
