/*
 * Flies the object between its spawn position and endPos forever and turns it at each end. Its
 * frames are idle and flight sprites decoded from byte assets in Awake. Each leg loops the idle
 * frames and may pause for two seconds. It then stops the idle loop, plays the flight frames once
 * and lerps to the far end before starting the reverse leg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eye : EpicSpriteLoader
{
    Vector3 startPos;
    [SerializeField]
    Vector3 endPos;
    // Idle texts in bytes
    [SerializeField]
    TextAsset[] idleBytes;
    [SerializeField]
    TextAsset[] flyBytes;
    // Idle texts in sprites
    Sprite[] idleSprites;
    Sprite[] flySprites;
    [SerializeField]
    bool isFacingLeft = true;
    [SerializeField]
    float waitTime = 1;
    float idleSpeed = 0.1f;
    float flySpeed = 0.1f;
    // Flag of puppet staying
    [SerializeField]
    bool isWaiting = true;

    void Awake() {
        base.Awake();
        // The spawn position is captured here, before Start, so both StartAfterWait and the
        // comparison in Patroling see it.
        startPos = transform.position;
        // Initialize idle sprites
        if(idleBytes != null && idleBytes.Length > 0) {
            idleSprites = convertBytesToSpriteArray(idleBytes);
        }
        // Initialize fly sprites
        if(flyBytes != null && flyBytes.Length > 0) {
            flySprites = convertBytesToSpriteArray(flyBytes);
        }
    }
    void Start () {
        StartCoroutine("StartAfterWait");
    }
    IEnumerator StartAfterWait() {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Patroling(startPos, endPos, true));
    }
    IEnumerator Patroling(Vector3 startPos, Vector3 endPos, bool facingLeft) {
        if(isFacingLeft != facingLeft) {
            transform.Rotate(0f, 180f, 0f);
            isFacingLeft = facingLeft;
        }
        StartIdleAnimation();
        // When isWaiting is false, only legs that depart from the spawn point pause; legs that
        // depart from endPos leave at once.
        if(isWaiting) {
            yield return new WaitForSeconds(2);
        } else if(startPos == this.startPos) {
            yield return new WaitForSeconds(2);
        }
        // Both frame loops are stopped by name, and the sprite is reset to the first idle frame
        // before flight begins, so the two loops never write the sprite together.
        StopAllAnimation();
        StartFlyAnimation();
        float i = 0f;
        // The fraction grows by 2/3 per second, so every leg takes about 1.5 seconds regardless of
        // distance.
        float rate = 2f/3f;
        while (i < 1) {
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return new WaitForEndOfFrame();
        }
        // Each leg starts the next one with the ends and the facing swapped, then ends.
        StartCoroutine(Patroling(endPos, startPos, !facingLeft));
    }

    // idle
    IEnumerator IdleAnimation() {
        if(idleSprites != null && idleSprites.Length > 0) {
            // This loops until StopAllAnimation stops it by name. With no idle frames it ends at
            // once.
            while(true) {
                foreach(Sprite sprite in idleSprites) {
                    spriteRenderer.sprite = sprite;
                    yield return new WaitForSeconds(idleSpeed);
                }
            }
        }
    }

    // fly
    IEnumerator FlyAnimation() {
        if(flySprites != null && flySprites.Length > 0) {
            // The flight frames play once, and the last one stays shown until StopAllAnimation
            // resets it.
            foreach(Sprite sprite in flySprites) {
                spriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(flySpeed);
            }
            yield return null;
        }
    }

    public void StartIdleAnimation() {
        StartCoroutine("IdleAnimation");
    }
    public void StartFlyAnimation() {
        StartCoroutine("FlyAnimation");
    }
    public void StopAllAnimation() {
        StopCoroutine("IdleAnimation");
        StopCoroutine("FlyAnimation");
        if(idleSprites != null && idleSprites.Length > 0) {
            spriteRenderer.sprite = idleSprites[0];
        }
    }
}
