/*
 * Drives the main menu. Start hides the banner and activates the Play Games platform. Update opens
 * the exit dialog on Escape, or broadcasts LEVEL_SELECT_SCREEN when a click or a new touch lands
 * on the TapToPlay collider. GetTracks turns the Path object's edge colliders into integer point
 * tables keyed by collider index.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class MainMenuController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		AdmobAdsHandler.HideBannerAds(); 

		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The input branches are exclusive per frame: Escape is checked first, then a mouse press,
		// then a new touch.
		if (Input.GetKeyDown (KeyCode.Escape)) {
		
			GameObject objTapToPlay = EpicUtils.FindObject (gameObject, "TapToPlay");
			objTapToPlay.SetActive (false);

			GameObject objQuitDialog = EpicUtils.FindObject (gameObject, "ExitDialog");
			if (objQuitDialog != null) {
				if (!objQuitDialog.activeSelf) {
					objQuitDialog.SetActive (true);
				}
			}
		} else if (Input.GetMouseButtonDown (0)) {

			Vector2 touchPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			// A raycast with a zero direction acts as a point test at the world position under the
			// pointer.
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (touchPos), Vector2.zero);

			if (hit.transform != null && hit.transform.gameObject.name == "TapToPlay") 
			{
				Messenger.Broadcast ("LEVEL_SELECT_SCREEN");
			}

		} else if (Input.touchCount > 0) {
		
			if (Input.GetTouch (0).phase == TouchPhase.Began) 
			{
				Touch touch = Input.GetTouch (0);
				RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (touch.position), Vector2.zero);

				if (hit.transform != null && hit.collider.gameObject.name == "TapToPlay") 
				{
					Messenger.Broadcast ("LEVEL_SELECT_SCREEN");
				}
			}
		}
	}
	
	public Hashtable GetTracks ()
	{
		GameObject objTrack = EpicUtils.FindObject (gameObject, "Path");
		Hashtable trackTable = new Hashtable ();
		// Each EdgeCollider2D on Path becomes one entry, keyed 0, 1, 2 in the order returned.
		Component[] coll = objTrack.GetComponents (typeof(EdgeCollider2D));
		int i = 0;
		foreach (EdgeCollider2D edgeColl in coll) {
			int[,] pos = new int[edgeColl.points.Length, 2];
			for (int ctr = 0; ctr < edgeColl.points.Length; ctr++) {
				Vector2 objPos = edgeColl.points [ctr];
				pos [ctr, 0] = (int)(objPos.x + transform.position.x);
				// X adds this object's X, not Path's. Y is negated and shifted by 576, and both
				// values are truncated toward zero. Point (10.7, 20.2) with the object at the
				// origin gives (10, 555).
				pos [ctr, 1] = (int)(-(objPos.y + transform.position.y) + 576);
			}

			trackTable.Add (i, pos);	
			i++;
		}

		return trackTable;
	}
}
