/*
 * Walks the object back and forth between its spawn position and endPos. At each end it fades out,
 * stays hidden for about 2.3 seconds, and reappears. It then waits 1.5 seconds and walks the
 * reverse leg, flipped. Update keeps the BoxCollider2D off whenever isHiding is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostMoving : EpicSpriteLoader
{
    Vector3 startPos;
    [SerializeField]
    Vector3 endPos;
    bool isHiding;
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
        StartCoroutine(Patroling(startPos, endPos, true));
        yield return null;
    }


    IEnumerator Hiding() {
        spriteRenderer.color = new Color(0, 0, 0, 0.75f);
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = new Color(0, 0, 0, 0.50f);
        yield return new WaitForSeconds(0.1f);
        isHiding = true;
        spriteRenderer.color = new Color(0, 0, 0, 0.0f);
    }
    IEnumerator Showing() {
        spriteRenderer.color = new Color(1, 1, 1, 1.0f);
        isHiding = false;
        yield return null;
    }
        
    IEnumerator Patroling(Vector3 startPos, Vector3 endPos, bool facingLeft) {
        if(isFacingLeft != facingLeft) {
            transform.Rotate(0f, 180f, 0f);
            isFacingLeft = facingLeft;
        }
        float i = 0f;
        // With time = 8, each leg takes about eight seconds whatever its length.
        float rate = 1/time;
        while (i < 1) {
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return new WaitForEndOfFrame();
        }

		// Hiding sets isHiding after 0.2 seconds, and Showing clears it at the 2.5 second mark.
		// Patroling waits through both before it moves again.
		StartCoroutine("Hiding");
		yield return new WaitForSeconds(2.5f);
		StartCoroutine("Showing");
		yield return new WaitForSeconds(1.5f);
        // The reversed facing flag makes the next leg's first check rotate the object 180 degrees.
        StartCoroutine(Patroling(endPos, startPos, !facingLeft));
        yield return null;
    }

    // Hiding and showing
    void Update () {
        if(isHiding) {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        } else {
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
