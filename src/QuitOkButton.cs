/*
 * Ends the app by killing the current process when the quit is confirmed.
 */
using UnityEngine;
using System.Diagnostics;

public class QuitOkButton : MonoBehaviour 
{
	public void Okay()
	{
		Process.GetCurrentProcess ().Kill ();
	}
}
