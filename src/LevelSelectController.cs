/*
 * Sets up the level-select grid. For each level from 1 to maxLevel it finds a child named Lvl plus
 * the number. Unlocked levels get a star sprite based on their saved life count. Locked levels
 * have their inner image made fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectController : MonoBehaviour 
{
	[SerializeField]
	private Sprite openLevel;

	[SerializeField]
	private Sprite closeLevel;

	[SerializeField]
	private Sprite emptyStar;
	[SerializeField]
	private Sprite oneStar;
	[SerializeField]
	private Sprite twoStar;
	[SerializeField]
	private Sprite threeStar;

	// Use this for initialization
	void Start () {

		AdmobAdsHandler.HideBannerAds(); 

		for (int i = 1; i <= Managers.Level.maxLevel; i++) 
		{
			string name = "Lvl" + i;
			GameObject obj = EpicUtils.FindObject (gameObject, name);

			if (i <= Managers.Level.curLevel) {
				ChangeLevelImageSprite (name, i, obj, true);
			} else {
                // Locked buttons keep their existing sprite; only the child image is hidden.
                GameObject image = EpicUtils.FindObject(obj, "Image");
                image.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
			}

		}

	}

	void ChangeLevelImageSprite(string levelName, int lvl, GameObject obj, bool isActive)
	{
        if (obj != null) 
		{
            // For unlocked levels this sprite is usually replaced below. It remains only when the
            // saved life count lies outside 0 to 3.
            obj.GetComponent<Image>().sprite = (isActive) ? openLevel : closeLevel;

            GameObject image = EpicUtils.FindObject(obj, "Image");
            if (image != null) 
			{
                image.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }

			if (isActive) 
			{
				// A level with no saved entry, such as one never cleared, shows the empty star
				// sprite.
				if (Managers.Level.levelLifeDict.ContainsKey (levelName)) {
					int life = Managers.Level.levelLifeDict [levelName];

					if (life == 0) {
						obj.GetComponent<Image> ().sprite = emptyStar;
					} else if (life == 1) {
						obj.GetComponent<Image> ().sprite = oneStar;
					} else if (life == 2) {
						obj.GetComponent<Image> ().sprite = twoStar;
					} else if (life == 3) {
						obj.GetComponent<Image> ().sprite = threeStar;
					}

				} else {
					obj.GetComponent<Image> ().sprite = emptyStar;
				}
			}
        }
	}
}
