using System;
using UnityEngine;

/// <summary>
/// The car: rides its level's track as the player drives it, loses a passenger to each enemy hit,
/// and lets the passengers out at the track's last point. Its state is one of Tracks' ACT codes.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
	/// <summary>
	/// World units a second along the track.
	/// </summary>
	[SerializeField]
	private float speed = 200f;

	private int[,] track;
	private int state;

	// The car stands distance units past track point pointIndex, towards the next one.
	private int pointIndex;
	private float distance;

	/// <summary>
	/// The car is put on its track's first point before any Start, so CarBodyController takes its
	/// offset from there.
	/// </summary>
	void Awake ()
	{
		Messenger.AddListener ("START_THE_CAR", OnStartTheCar);
		Messenger<GameObject>.AddListener ("CAR_BODY_HIT_ENEMY", OnCarBodyHitEnemy);

		state = Tracks.ACT_START;
		track = Tracks.getTrackData (Managers.Level.runningLevel - 1);
		transform.position = PointAt (0);
	}

	void OnDestroy ()
	{
		Messenger.RemoveListener ("START_THE_CAR", OnStartTheCar);
		Messenger<GameObject>.RemoveListener ("CAR_BODY_HIT_ENEMY", OnCarBodyHitEnemy);
	}

	/// <summary>
	/// A track point (x, y) counts y down from the top of the 576-high screen, as
	/// SceneController.GetTracks gives it.
	/// </summary>
	Vector3 PointAt (int index)
	{
		return new Vector3 (track [index, 0], 576 - track [index, 1], transform.position.z);
	}

	int SegmentLength (int index)
	{
		int dx = track [index + 1, 0] - track [index, 0];
		int dy = track [index + 1, 1] - track [index, 1];
		return Tracks.sqrt (dx * dx + dy * dy);
	}

	void OnStartTheCar ()
	{
		state = Tracks.ACT_NORMAL;
	}

	public void OnHandleMoveRight ()
	{
		Drive (speed * Time.deltaTime);
	}

	public void OnHandleMoveLeft ()
	{
		Drive (-speed * Time.deltaTime);
	}

	/// <summary>
	/// The car holds where it stands.
	/// </summary>
	public void OnHandleNotMoving ()
	{
	}

	/// <summary>
	/// Moves the car step units along the track, forward or back, but not before its first point.
	/// </summary>
	void Drive (float step)
	{
		if (state != Tracks.ACT_NORMAL || Managers.Level.gameStatus != GameStatus.GAME_IS_RUNNING) {
			return;
		}

		int last = track.GetLength (0) - 1;
		distance += step;
		while (distance < 0 && pointIndex > 0) {
			pointIndex--;
			distance += SegmentLength (pointIndex);
		}
		distance = Math.Max (distance, 0f);
		// A segment of length zero is passed at once.
		while (pointIndex < last && distance >= SegmentLength (pointIndex)) {
			distance -= SegmentLength (pointIndex);
			pointIndex++;
		}

		if (pointIndex < last) {
			transform.position = Vector3.Lerp (PointAt (pointIndex), PointAt (pointIndex + 1), distance / SegmentLength (pointIndex));
		} else {
			transform.position = PointAt (last);
			ReachEnd ();
		}
	}

	void ReachEnd ()
	{
		state = Tracks.ACT_END;
		Messenger<int>.Broadcast ("LEVEL_COMPLETE", Managers.Player.health);

		// Passengers aboard are the car's children; those that fell are not.
		for (int i = 1; i <= 3; i++) {
			GameObject people = EpicUtils.FindObject (gameObject, "P" + i);
			if (people != null) {
				people.GetComponent<PeopleCharacter> ().callMoveFromTheCar ();
			}
		}
	}

	/// <summary>
	/// The bonus life goes first; then passenger "P" + health falls. Losing the last one fails the
	/// level.
	/// </summary>
	void OnCarBodyHitEnemy (GameObject enemy)
	{
		if (state != Tracks.ACT_NORMAL) {
			return;
		}
		if (Managers.Level.lifeBonus > 0) {
			Managers.Level.lifeBonus--;
			return;
		}

		GameObject people = EpicUtils.FindObject (gameObject, "P" + Managers.Player.health);
		Messenger<GameObject>.Broadcast ("GET_HIT_BY_ENEMY", people);
		Managers.Player.health--;

		if (Managers.Player.health == 0) {
			state = Tracks.ACT_FALL;
			Managers.Level.LevelFailed ();
		}
	}
}
