using UnityEngine;

/// <summary>
/// Sits on the start object with the three managers and gives every script a way to them.
/// </summary>
public class Managers : MonoBehaviour
{
	public static LevelManager Level { get; private set; }
	public static PlayerManager Player { get; private set; }
	public static DataManager Data { get; private set; }

	void Awake ()
	{
		Level = GetComponent<LevelManager> ();
		Player = GetComponent<PlayerManager> ();
		Data = GetComponent<DataManager> ();
	}

	/// <summary>
	/// Each manager is ready once awake. Start runs the frame after Awake, so StartupController,
	/// which listens from its Awake, hears the progress and then the start.
	/// </summary>
	void Start ()
	{
		const int numModules = 3;
		for (int numReady = 1; numReady <= numModules; numReady++) {
			Messenger<int, int>.Broadcast ("MANAGERS_PROGRESS", numReady, numModules);
		}
		Messenger.Broadcast ("MANAGERS_STARTED");
	}
}
