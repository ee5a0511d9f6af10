using UnityEngine;

public class PlayerManager : MonoBehaviour
{
	/// <summary>
	/// Lives left in the running level: one for each passenger, P1 to P3.
	/// </summary>
	public int health = 3;
}
