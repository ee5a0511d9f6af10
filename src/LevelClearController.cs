/*
 * Fills in a level-clear panel step by step. Start finds its text and star children by name and
 * hands them to a coroutine. The coroutine pops in one star per remaining life, then reveals time,
 * lives, level score and total score one second apart. The time is parsed from a Timer text found
 * under the parent, and the level score is lives times that time. Each stage shows only if the
 * previous text object was found, so a missing one ends the sequence there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelClearController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		GameObject objTimeScore = EpicUtils.FindObject (gameObject, "TimeScoreText");

		GameObject objBonusLife = EpicUtils.FindObject (gameObject, "BonusLifeText");

		GameObject objLevelScore = EpicUtils.FindObject (gameObject, "LevelScoreText");

		GameObject objTotalScore = EpicUtils.FindObject (gameObject, "TotalScoreText");


		GameObject blankStar = EpicUtils.FindObject (gameObject, "BlankStar");
		GameObject objStar1 = EpicUtils.FindObject (gameObject, "Star1");
		GameObject objStar2 = EpicUtils.FindObject (gameObject, "Star2");
		GameObject objStar3 = EpicUtils.FindObject (gameObject, "Star3");

		StartCoroutine (ShowLevelClearScore(objTimeScore, objBonusLife, objLevelScore, objTotalScore, blankStar, objStar1, objStar2, objStar3));
	}

	/// <summary>
	/// Grows the X and Y scale from 0 by 0.05 each frame and stops on the first step past 0.55; Z
	/// is set to 0.
	/// </summary>
	IEnumerator scaling(Transform t)
	{
		float amount = 0f;
		float rate = 1f;

		while (amount <= 0.55f) {

			amount += 0.05f * rate;
			t.localScale = new Vector3 (amount, amount, 0f);

			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator ShowLevelClearScore (GameObject objTimeScore, GameObject objBonusLife, GameObject objLevelScore, GameObject objTotalScore, GameObject blankStar, GameObject objStar1, GameObject objStar2, GameObject objStar3)
	{
		int timeRemaining = 0;


		if (objTimeScore != null) 
		{
			int lives = Managers.Player.health;

			// Lives pick how many stars animate: 3, 2 or 1, started 0.1 s apart. Any other value,
			// including 0, animates none.
			if (lives == 3) {
				StartCoroutine (scaling (objStar1.transform));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (scaling (objStar2.transform));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (scaling (objStar3.transform));
				yield return new WaitForSeconds (0.1f);
			} else if (lives == 2) {
				StartCoroutine (scaling (objStar1.transform));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (scaling (objStar2.transform));
				yield return new WaitForSeconds (0.1f);
			} else if (lives == 1) {
				StartCoroutine (scaling (objStar1.transform));
				yield return new WaitForSeconds (0.1f);
			}
				
			yield return new WaitForSeconds (0.5f);
				
			// Timer is searched from the parent object; if it is not found, the time score stays
			// 0.
			GameObject objTimer = EpicUtils.FindObject(gameObject.transform.parent.gameObject, "Timer");

			if (objTimer != null) 
			{
				// int.Parse throws on text that is not an integer, which would end the coroutine
				// here.
				timeRemaining = int.Parse(objTimer.GetComponent<UnityEngine.UI.Text> ().text);	
			}

			objTimeScore.GetComponent<Text> ().text = string.Empty + timeRemaining;
			yield return new WaitForSeconds (1f);

			if (objBonusLife != null) 
			{
            	objBonusLife.GetComponent<Text> ().text = string.Empty + lives;
				yield return new WaitForSeconds (1f);

				if (objLevelScore != null) 
				{
                	// Example: 2 lives and 45 seconds left show 90.
                	objLevelScore.GetComponent<Text> ().text = string.Empty + (lives * timeRemaining);
					yield return new WaitForSeconds (1f);

					if (objTotalScore != null) 
					{
                    	// The total comes from the level manager rather than being summed here.
                    	objTotalScore.GetComponent<Text> ().text = string.Empty + Managers.Level.totalScore;
					}
				}
			}
		}

		yield return new WaitForEndOfFrame ();
	}
}
