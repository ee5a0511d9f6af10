/*
 * Tilts the object by angle degrees around Z, then spins it at speed degrees per second, positive
 * when isLeft and negative otherwise.
 */
using UnityEngine;

public class Dragon : EpicSpriteLoader
{
    [SerializeField]
    float angle;
    [SerializeField]
    float speed = 20;
    [SerializeField]
    bool isLeft = true;

    // Use this for initialization
    void Start () {
        transform.Rotate(0f, 0f, angle);
    }
    void Update () {
        int rightLeft = isLeft ? 1 : -1;
        transform.Rotate(0f, 0f, rightLeft * speed * Time.deltaTime);
    }
}
