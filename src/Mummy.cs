/*
 * Repeats a stationary attack. After waitTime it shows the first attack frame for one second, then
 * plays the attack frames for up to 1.5 seconds. Awake names the decoded frames attack1, attack2
 * and so on, and Update enables the BoxCollider2D only while frames attack4 to attack8 are shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mummy : EpicSpriteLoader
{
    [SerializeField]
    TextAsset[] attackBytes;
    Sprite[] attackSprites;
    [SerializeField]
    TextAsset[] openBytes;
    Sprite[] openSprites;
    [SerializeField]
    float attackSpeed = 0.1f;
    [SerializeField]
    float waitTime = 1;
    // Use this for initialization
    void Awake() {
        base.Awake();
        // Intialize atk1
        if(attackBytes != null && attackBytes.Length > 0) {
            attackSprites = convertBytesToSpriteArray(attackBytes);
            // Numbering starts at 1, so attack4 to attack8 are array indices 3 to 7.
            for(int i = 1; i <= attackSprites.Length; i++) {
                attackSprites[i-1].name = "attack" + i;
            }
        }
    }
    // Use this for initialization
    void Start () {
        StartCoroutine("Monitoring");
    }
    IEnumerator Monitoring () {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine("Idle");
        yield return new WaitForSeconds(1f);
        StopCoroutine("Idle");
        StartCoroutine("Attacking");
        // With attackSpeed 0.1, about 15 frames fit before StopCoroutine cuts the sequence off.
        yield return new WaitForSeconds(1.5f);
        StopCoroutine("Attacking");
        // The restart waits waitTime again, so one cycle lasts waitTime plus 2.5 seconds. The last
        // attack frame shown remains during that wait.
        StartCoroutine("Monitoring");
    }
    IEnumerator Attacking() {
        if(attackSprites != null && attackSprites.Length > 0) {
            foreach(Sprite sprite in attackSprites) {
                spriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(attackSpeed);
            }
            yield return null;
        }
    }
    IEnumerator Idle() {
        if(attackSprites != null && attackSprites.Length > 0) {
            spriteRenderer.sprite = attackSprites[0];
        }
        yield return null;
    }
    void Update() {
        Sprite spr = spriteRenderer.sprite;
        if(spr.name == "attack4" || 
        spr.name == "attack5" || 
        spr.name == "attack6" || 
        spr.name == "attack7" || 
        spr.name == "attack8") {
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
        } else {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
