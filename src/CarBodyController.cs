/*
 * Keeps this object at the offset from parentObj that it had at Start, reapplying it each
 * LateUpdate, and turns trigger contacts with Enemies or Direction tagged objects into messenger
 * broadcasts unless the game is over or paused.
 */
using UnityEngine;

public class CarBodyController : MonoBehaviour 
{
	[SerializeField]
	private GameObject parentObj;
	private Vector3 deltaPosition;

	// Use this for initialization
	void Start () {
		// The offset is parent minus self, so subtracting it later restores the start gap; parent
		// at (5,0) and body at (3,0) give (2,0).
		deltaPosition = parentObj.transform.position - transform.position;
	}
	
	void LateUpdate () {
		transform.position = parentObj.transform.position - deltaPosition;
	}
		

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(Managers.Level.gameStatus != GameStatus.GAME_IS_OVER && Managers.Level.gameStatus != GameStatus.GAME_IS_PAUSED)
		{
			if(coll.gameObject.tag == "Enemies")
			{
				Messenger<GameObject>.Broadcast ("CAR_BODY_HIT_ENEMY", coll.gameObject);
			}

			else if(coll.gameObject.tag == "Direction")
			{
				Messenger.Broadcast ("ENEMY_CHANGE_DIRECTION");
			}
		}
	}
}
