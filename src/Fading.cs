using UnityEngine;

/// <summary>
/// A fade over the whole screen: alpha 1 is black, 0 clear.
/// </summary>
public class Fading : MonoBehaviour
{
	[SerializeField]
	private float fadeTime = 0.8f;

	private float alpha = 1f;
	private int fadeDir = -1;

	/// <summary>
	/// Starts a fade towards black (1) or clear (-1), and returns how many seconds it lasts.
	/// </summary>
	public float BeginFade (int direction)
	{
		fadeDir = direction;
		return fadeTime;
	}

	void Update ()
	{
		alpha = Mathf.Clamp01 (alpha + fadeDir * Time.deltaTime / fadeTime);
	}
}
