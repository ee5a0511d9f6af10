/*
 * Flashes a tap hint by swapping between two sprites and then hides itself. RunAnimateTap starts
 * the cycle, and StopAnimateTap destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TapHere : MonoBehaviour 
{
	[SerializeField]
	private Sprite TapHereSprite;

	[SerializeField]
	private Sprite TapHoldSprite;

	void Start()
	{
	}

	void OnDestroy()
	{
	}

	IEnumerator AnimateTap ()
	{
		int delayCount = 0;
		// delayCount runs from 0 to 3, giving four 0.6 s cycles, about 2.4 s, before the object
		// deactivates.
		while (delayCount <= 3) {
			yield return new WaitForSeconds (0.25f);
			ChangeTapSprite (false);
			yield return new WaitForSeconds (0.35f);
			ChangeTapSprite (true);
			delayCount++;
		}

		gameObject.SetActive (false);

		yield return null;
	}

	void ChangeTapSprite(bool isTap)
	{
		GetComponent<Image> ().sprite = (isTap) ? TapHereSprite : TapHoldSprite;
	}

	public void RunAnimateTap()
	{
		StartCoroutine (AnimateTap ());
	}

	public void StopAnimateTap()
	{
		StopCoroutine (AnimateTap ());
		Destroy (gameObject);
	}
}
