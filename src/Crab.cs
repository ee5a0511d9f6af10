/*
 * Walks the object through the movePos waypoints in order, waits, flips, and walks the same list
 * again, forever. Meanwhile Update keeps exactly one polygon collider enabled, chosen by the
 * current animation frame. Awake names the inherited sprites attack0, attack1 and so on, so Update
 * can turn the renderer's sprite name back into a collider index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Crab : EpicSpriteLoader
{
    Vector3 startPos;
    // Add end position and its movements
    [SerializeField]
    Vector3 endPos;
    [SerializeField]
    Vector3[] movePos;
    // Colliders
    private Component[] compsCollider;
    [SerializeField]
    bool isFacingLeft = true;
    [SerializeField]
    float waitTime = 1;
    [SerializeField]
    float time = 8;
    
    // Use this for initialization
    void Awake() {
        // The base Awake runs before the loop below reads the inherited sprites array.
        base.Awake();
        compsCollider = gameObject.GetComponents(typeof(PolygonCollider2D));
        // Frame i becomes "attacki", which pairs it with the i-th PolygonCollider2D in
        // GetComponents order.
        for(int i = 0; i < sprites.Length; i++) {
            sprites[i].name = "attack" + i;
        }
    }
    // Use this for initialization
    void Start () {
        startPos = transform.position;
        StartAnimation();
        StartCoroutine("Monitoring");
    }
    void Update() {
        // Collider
        switch(spriteRenderer.sprite.name) {
            case "attack0":
                activateCollider(0);
                break;
            case "attack1":
                activateCollider(1);
                break;
            case "attack2":
                activateCollider(2);
                break;
            case "attack3":
                activateCollider(3);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// idx must be below the number of polygon colliders found in Awake.
    /// </summary>
    void activateCollider(int idx) {
        foreach (Collider2D collider in compsCollider) {
            collider.enabled = false;
        }
        ((PolygonCollider2D) compsCollider[idx]).enabled = true;
    }


    IEnumerator Monitoring () {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Patroling(true));
        yield return null;
    }
    IEnumerator Patroling(bool facingLeft) {
        if(isFacingLeft != facingLeft) {
            transform.Rotate(0f, 180f, 0f);
            isFacingLeft = facingLeft;
        }
        // With no waypoints the leg does not move; it only waits, then flips and restarts.
        if(movePos != null) {
        foreach(Vector3 endPos in movePos) {
            // Each segment starts from wherever the object is. Every segment therefore takes about
            // time seconds, whatever its length.
            Vector3 startPos = transform.position;
            float i = 0f;
            float rate = 1/time;
            while (i < 1) {
                i += Time.deltaTime * rate;
                transform.position = Vector3.Lerp(startPos, endPos, i);
                yield return new WaitForEndOfFrame();
            }
        }
        }
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Patroling(!facingLeft));
    }
}
