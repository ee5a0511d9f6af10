/*
 * After a waitTime delay, moves the object back and forth between its spawn position and endPos
 * forever. At each turn it flips the object 180 degrees about Y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bats : EpicSpriteLoader
{
    Vector3 startPos;
    [SerializeField]
    Vector3 endPos;
    [SerializeField]
    bool isFacingLeft = true;
    [SerializeField]
    float waitTime = 1;
    [SerializeField]
    float time = 8;

    // Use this for initialization
    void Start () {
        startPos = transform.position;
        StartAnimation();
        StartCoroutine("Monitoring");
    }
    IEnumerator Monitoring () {
        yield return new WaitForSeconds(waitTime);
        yield return StartCoroutine(Patroling(startPos, endPos, true));
    }
    IEnumerator Patroling(Vector3 startPos, Vector3 endPos, bool facingLeft) {
        if(isFacingLeft != facingLeft) {
            transform.Rotate(0f, 180f, 0f);
            isFacingLeft = facingLeft;
        }
        float i = 0f;
        // With time = 8, the fraction grows by deltaTime/8 each frame, so a leg lasts about eight
        // seconds whatever its length. Lerp clamps any overshoot past 1 to the leg's end point.
        float rate = 1/time;
        while (i < 1) {
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Patroling(endPos, startPos, !facingLeft));
    }
}
