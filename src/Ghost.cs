/*
 * After waitTime, repeats a four-second cycle: the sprite darkens and fades out, stays invisible,
 * then snaps back to full white. Update turns the BoxCollider2D off only while isHiding is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ghost : EpicSpriteLoader
{
    bool isHide;
    bool isHiding;
    [SerializeField]
    float waitTime = 1;
    [SerializeField]
    float duration = 1.5f;

    // Use this for initialization
    void Start () {
        StartAnimation();
        StartCoroutine("WaitBeforeAction");
    }
    IEnumerator WaitBeforeAction () {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine("Action");
    }


    
    /// <summary>
    /// Hiding takes 0.2 seconds, so the ghost is invisible for about 2.3 seconds. It is then
    /// visible for 1.5 seconds before Action restarts itself.
    /// </summary>
    IEnumerator Action() {
        StartCoroutine("Hiding");
        yield return new WaitForSeconds(2.5f);
        StartCoroutine("Showing");
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("Action");
    }
    IEnumerator Hiding() {
        spriteRenderer.color = new Color(0, 0, 0, 0.75f);
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = new Color(0, 0, 0, 0.50f);
        yield return new WaitForSeconds(0.1f);
        // isHiding is set only once the sprite is fully transparent, so the collider stays on
        // during the two fade steps.
        isHiding = true;
        spriteRenderer.color = new Color(0, 0, 0, 0.0f);
    }
    IEnumerator Showing() {
        spriteRenderer.color = new Color(1, 1, 1, 1.0f);
        isHiding = false;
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
