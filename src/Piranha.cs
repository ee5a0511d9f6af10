/*
 * Moves the fish back and forth between its starting position and endPos, after an initial wait of
 * waitTime and with a pause of waitTime at each end. Each leg turns the fish 180 degrees about y
 * when its direction changes, lerps across over time seconds, then starts the reverse leg.
 */
using System.Collections;
using UnityEngine;

public class Piranha : EpicSpriteLoader
{
    private Vector3 startPos;

    [SerializeField]
    private Vector3 endPos;

    [SerializeField]
    private bool isFacingLeft = true;

    [SerializeField]
    private float waitTime = 1f;

    [SerializeField]
    private float time = 8f;

    void Start()
    {
        startPos = transform.position;
        StartAnimation();
        StartCoroutine("Monitoring");
    }

    IEnumerator Monitoring()
    {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Patroling(startPos, endPos, true));
        yield return null;
    }

    IEnumerator Patroling(Vector3 startPos, Vector3 endPos, bool facingLeft)
    {
        if (isFacingLeft != facingLeft)
        {
            transform.Rotate(0, 180, 0);
            isFacingLeft = facingLeft;
        }

        float i = 0.0f;
        // With time 8, i grows by deltaTime/8 each frame, so each leg takes about 8 seconds.
        float rate = 1 / time;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return new WaitForEndOfFrame();
        }
        
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Patroling(endPos, startPos, !facingLeft));
        yield return null;
    }
}
