/*
 * Each frame, turns keyboard or touch input into move calls on the PlayerCharacter on the same
 * GameObject, and broadcasts PLAYER_HAS_MOVED the first time the player moves right.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    PlayerCharacter player;
    /// <summary>
    /// Becomes true after the first rightward move, so the broadcast happens at most once; left
    /// moves never set it.
    /// </summary>
    bool hasTouch;

    void Start()
    {
        player = GetComponent<PlayerCharacter>();
    }

    void Update()
    {
        // While timeScale is 0, no handler runs, not even OnHandleNotMoving.
        if(Time.timeScale > 0)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                if(hasTouch == false)
                {
                    Messenger.Broadcast("PLAYER_HAS_MOVED");
                    hasTouch = true;
                }
                player.OnHandleMoveRight();
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                player.OnHandleMoveLeft();
            }
            else if (Input.touches.Length > 0)
            {
                Touch t = Input.touches[0];

                // Screen.width / 2 uses integer division, so at width 1081 the split is 540; a
                // touch at exactly x 540 calls no handler this frame.
                if (t.position.x > Screen.width / 2)
                {
                    if (hasTouch == false)
                    {
                        Messenger.Broadcast("PLAYER_HAS_MOVED");
                        hasTouch = true;
                    }
                    player.OnHandleMoveRight();
                }
                else if (t.position.x < Screen.width / 2)
                {
                    player.OnHandleMoveLeft();
                }
            }
            else
            {
                player.OnHandleNotMoving();
            }
        }
    }
}
