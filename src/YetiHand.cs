/*
 * Spins the hand about z at speed degrees per second after an initial turn of angle, and reverses
 * direction the first time ENEMY_CHANGE_DIRECTION is broadcast through Messenger.
 */
using UnityEngine;

public class YetiHand : MonoBehaviour
{
    [SerializeField]
    private float speed = 20f;
    [SerializeField]
    private bool isLeft = true;

    [SerializeField]
    private float angle;

    private bool hasChanged = false;

    private void Start()
    {
        transform.Rotate(0, 0, angle);
        Messenger.AddListener("ENEMY_CHANGE_DIRECTION", OnChangeDirection);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("ENEMY_CHANGE_DIRECTION", OnChangeDirection);
    }

    private void OnChangeDirection()
    {
        // Because of hasChanged, every later message does nothing.
        if (!hasChanged)
        {
            hasChanged = true;
            isLeft = !isLeft;
        }
    }

    private void Update()
    {
        int dir = isLeft ? 1 : -1;
        transform.Rotate(0, 0, dir * speed * Time.deltaTime);
    }
}
