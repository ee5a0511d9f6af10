/*
 * Fades the sprite's alpha from minimum to maximum with smoothstep easing over duration seconds,
 * then restarts from minimum, repeating the fade forever.
 */
using UnityEngine;

public class FadeinOut : MonoBehaviour
{
    public float minimum = 0.0f;
    public float maximum = 1f;
    public float duration = 1.5f;
    private float startTime;

    void Start ()
    {
        startTime = Time.time;
    } 

    void Update ()
    {
        float t = (Time.time - startTime) / duration;
        if (t > 1)
            startTime = Time.time;
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, Mathf.SmoothStep(minimum, maximum, t));
    }
}
