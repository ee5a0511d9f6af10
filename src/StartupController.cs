/*
 * Listens for manager startup messages, with listeners added in Awake and removed in OnDestroy.
 * Each progress report loads the saved game state. The started message runs a fade, waits, fades
 * back, and then opens the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartupController : MonoBehaviour
{	
	void Awake ()
	{
		Messenger<int, int>.AddListener ("MANAGERS_PROGRESS", OnManagersProgress);
		Messenger.AddListener ("MANAGERS_STARTED", OnManagerStarted);
	}

	void OnDestroy ()
	{
		Messenger<int, int>.RemoveListener ("MANAGERS_PROGRESS", OnManagersProgress);
		Messenger.RemoveListener ("MANAGERS_STARTED", OnManagerStarted);
	}

	void OnManagersProgress (int numReady, int numModules)
	{
		Managers.Data.LoadGameState ();	
	}

	IEnumerator transitionScene ()
	{
		float fadeTime = gameObject.GetComponent<Fading> ().BeginFade (-1);
		yield return new WaitForSeconds (1f);
		// The scene changes only after waiting the duration that this second fade returns.
		fadeTime = gameObject.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		Managers.Level.GoToMainMenu ();
	}

	void OnManagerStarted ()
	{
		StartCoroutine ("transitionScene");
	}	
}
