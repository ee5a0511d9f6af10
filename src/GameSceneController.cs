/*
 * Swaps the screen shown under this object in response to messenger events. Each handler destroys
 * the current children, instantiates a prefab from Resources as a child and unloads unused assets.
 * Listeners are added in Awake and removed in OnDestroy, so events reach only a live controller.
 * Level loads go through a coroutine that shows a transition prefab, loads the level
 * asynchronously, then clears the transition and parents the loaded level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneController : MonoBehaviour 
{
	private GameObject temp;
	private GameObject currentLevel;
	private GameObject nextLevel;

	void Awake () 
	{
		Messenger.AddListener ("MAIN_MENU_SCREEN", OnMainMenuScreen);
		Messenger.AddListener ("LEVEL_SELECT_SCREEN", OnLevelSelectScreen);
		Messenger.AddListener ("GAME_COMPLETE", OnGameComplete);

		Messenger<int, int>.AddListener ("LOAD_LEVEL_SCREEN", OnLoadLevelScreen);
	}

	// Use this for initialization
	void Start () 
	{
		// load loading screen
		GameObject loadscr = Instantiate(Resources.Load("LoadingScreen", typeof(GameObject))) as GameObject;
		// Parenting the loading screen here lets RemoveAllChildren clear it when the first screen
		// event arrives.
		loadscr.transform.parent = this.transform;

		SelvatroAds.RequestRewarded();
	}

	void OnDestroy () 
	{
		Messenger.RemoveListener ("MAIN_MENU_SCREEN", OnMainMenuScreen);
		Messenger.RemoveListener ("LEVEL_SELECT_SCREEN", OnLevelSelectScreen);

		Messenger<int, int>.RemoveListener ("LOAD_LEVEL_SCREEN", OnLoadLevelScreen);
		Messenger.RemoveListener ("GAME_COMPLETE", OnGameComplete);

		// Stops a level load still in progress so it cannot instantiate under a destroyed object.
		StopAllCoroutines ();
	}

	void RemoveAllChildren()
	{
		EpicUtils.DestroyAllChildren (gameObject);
		Resources.UnloadUnusedAssets ();
	}

	void ShowLoadingScreen()
	{
		// load loading screen
		GameObject loadscr = Instantiate(Resources.Load("Transition", typeof(GameObject))) as GameObject;
		loadscr.transform.parent = this.transform;
		Resources.UnloadUnusedAssets ();
	}

	void OnMainMenuScreen()
	{
		RemoveAllChildren ();

		GameObject levelObject = Instantiate(Resources.Load<GameObject>("MainMenu")) as GameObject;
		levelObject.transform.parent = this.transform;
		Resources.UnloadUnusedAssets ();
	}

	void OnGameComplete()
	{
		RemoveAllChildren ();

		GameObject gameover = Instantiate (Resources.Load<GameObject> ("GameOver")) as GameObject;
		gameover.transform.parent = this.transform;
		Resources.UnloadUnusedAssets ();
	}

	void OnLevelSelectScreen()
	{
		RemoveAllChildren ();

		GameObject levelObject = (GameObject) Instantiate(Resources.Load<GameObject>("LevelSelection"));
		levelObject.transform.parent = this.transform;
		Resources.UnloadUnusedAssets ();

	}

	void OnLoadLevelScreen(int level, int lifeBonus)
	{
		RemoveAllChildren ();

		// Level 3 becomes the resource name "Level3".
		string levelName = "Level" + level;
		StartCoroutine(DoAsyncLoadLevel (levelName));

		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// The transition is added after the caller has already cleared the children, stays up while
	/// the load runs, and is removed by the second RemoveAllChildren just before the level is
	/// parented.
	/// </summary>
	IEnumerator DoAsyncLoadLevel(string levelName)
	{
		ShowLoadingScreen ();

		ResourceRequest request = Resources.LoadAsync(levelName);

		// Yielding the request resumes the coroutine only after the asynchronous load finishes, so
		// request.asset is filled below.
		yield return request;

		RemoveAllChildren ();

		GameObject screen = Instantiate (request.asset as GameObject) as GameObject;
		screen.transform.parent = this.transform;
	}
}
