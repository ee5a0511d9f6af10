/*
 * Animates one passenger. On Start it waits a delay chosen by its name, hops across by offset,
 * shifts by offsetY, attaches to parent and loops an eye-blink animation; the passenger named P3
 * broadcasts START_THE_CAR once done. callMoveFromTheCar reverses this back to the original
 * parent, and P1's exit broadcasts ALL_PLAYERS_OUT_OF_CAR. A GET_HIT_BY_ENEMY message naming this
 * object detaches it and drops it 1500 units over 3 seconds before destroying it.
 */
using UnityEngine;
using System.Collections;

public class PeopleCharacter : MonoBehaviour 
{
	[SerializeField]
	private float offset;

	[SerializeField]
	private float offsetY;

	[SerializeField]
	private float offsetXOut;

	[SerializeField]
	private GameObject parent;

	private Transform prevParent;

	private bool isBlink;

	void Awake()
	{
		Messenger<GameObject>.AddListener ("GET_HIT_BY_ENEMY", OnGetHitByEnemy);

		// The starting parent is kept so exits and falls can return to it.
		prevParent = transform.parent;
	}

	void OnDestroy()
	{	
		Messenger<GameObject>.RemoveListener ("GET_HIT_BY_ENEMY", OnGetHitByEnemy);

		StopAllCoroutines ();
	}

	// Use this for initialization
	void Start () 
	{
		StartCoroutine (MoveIntoCar (transform.position,new Vector3( transform.position.x + offset, transform.position.y, transform.position.z), 1.5f));
	}

	/// <summary>
	/// Alternates 3.5 s stopped and 1 s idle animation while isBlink holds. The flag is checked
	/// only at the top of each cycle.
	/// </summary>
	IEnumerator AnimateBlinkEyes()
	{
		while(isBlink)
		{
			GetComponent<PeopleSprite>().StopAllAnimation();
			yield return new WaitForSeconds(3.5f);
			GetComponent<PeopleSprite>().StartIdleAnimation();
			yield return new WaitForSeconds(1f);
		}

		yield return null;
	}

	IEnumerator MoveIntoCar(Vector3 startPos, Vector3 endPos, float time)
	{
		// Staggered start: P1 waits 0.5 s, P2 1 s, P3 1.5 s and others not at all. Moves take
		// equal time, so P3 finishes after P1 and P2.
		if(gameObject.name == "P1")
		{
			yield return new WaitForSeconds(0.5f);
		}
		else if(gameObject.name == "P2")
		{
			yield return new WaitForSeconds(1f);
		}
		else if(gameObject.name == "P3")
		{
			yield return new WaitForSeconds(1.5f);
		}

		float lerpAmt = 0f;
		// At 2/3 per second, lerpAmt reaches 1 after about 1.5 seconds.
		float speed = 2f/3f;

		GetComponent<PeopleSprite>().StopAllAnimation();
		GetComponent<PeopleSprite> ().StartJumpAnimation ();

		while(lerpAmt < 1)
		{
			lerpAmt += Time.deltaTime * speed;
			transform.position = Vector3.Lerp (startPos, endPos, lerpAmt);

			yield return new WaitForEndOfFrame ();
		}

		// offsetY is added in one step after the lerp, and MoveOutCar subtracts it again in its
		// end point.
		transform.position = new Vector3 (transform.position.x, transform.position.y + offsetY, transform.position.z);
		isBlink = true;

		GetComponent<PeopleSprite>().StopAllAnimation();

		if (parent != null) {
			transform.parent = parent.transform;
		}

		if (gameObject.name == "P3") {
			Messenger.Broadcast ("START_THE_CAR");
		}

		// It is started by name so MoveOutCar can stop it with StopCoroutine using the same name.
		StartCoroutine ("AnimateBlinkEyes");
	}

	IEnumerator MoveOutCar(Vector3 startPos, Vector3 endPos)
	{
		StopCoroutine ("AnimateBlinkEyes");
		isBlink = false;

		float lerpAmt = 0f;
		// A speed of 0.5 makes the exit take about 2 seconds.
		float speed = 0.5f;

		transform.parent = prevParent;
		GetComponent<PeopleSprite>().StopAllAnimation();
		GetComponent<PeopleSprite> ().StartJumpAnimation ();

		while(lerpAmt < 1)
		{
			lerpAmt += Time.deltaTime * speed;
			transform.position = Vector3.Lerp (startPos, endPos, lerpAmt);

			yield return new WaitForEndOfFrame ();
		}

		if (gameObject.name == "P1") {
			Messenger.Broadcast ("ALL_PLAYERS_OUT_OF_CAR");
		}

	}

	public void callMoveFromTheCar()
	{
		StartCoroutine (MoveOutCar (transform.position, new Vector3(transform.position.x + offsetXOut, transform.position.y - offsetY, transform.position.z)));
	}


	IEnumerator FallFromCar(Vector3 startPos, Vector3 endPos, float time)
	{
		transform.parent = prevParent;

		float lerpAmt = 0f;
		// Speed is 1/time, so lerpAmt reaches 1 after time seconds, advancing once per frame.
		float speed = 1f/time;

		while(lerpAmt < 1)
		{
			lerpAmt += Time.deltaTime * speed;
			transform.position = Vector3.Lerp (startPos, endPos, lerpAmt);

			yield return null;
		}

		Destroy (gameObject);
	}

	void OnGetHitByEnemy(GameObject people)
	{
		// Every passenger receives the broadcast; only the one passed in reacts.
		if (people == gameObject) 
		{
			transform.parent = prevParent;

			Vector3 end = new Vector3 (transform.position.x, transform.position.y - 1500f, transform.position.z);
			StartCoroutine (FallFromCar (transform.position, end, 3f));
		}
    }
}
