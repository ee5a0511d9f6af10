/*
 * Alternates an idle loop with an attack animation and turns on one of three BoxCollider2D
 * components depending on which attack frame is shown. Awake collects the BoxCollider2D components
 * and builds the sprite arrays, naming the attack frames attack1, attack2 and so on so Update can
 * match them. Monitoring waits waitTime and runs Idle. The callback from Idle starts Attacking,
 * and the callback from Attacking starts Monitoring again, so each phase follows the previous
 * one's end rather than a fixed timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UFO : EpicSpriteLoader
{
    [SerializeField]
    private TextAsset[] attackBytes;
    private Sprite[] attackSprites;

    [SerializeField]
    private TextAsset[] openBytes;
    private Sprite[] openSprites;

    [SerializeField]
    private float attackSpeed = 0.2f;

    [SerializeField]
    private float idleSpeed = 0.05f;

    [SerializeField]
    private float waitTime = 1f;

    private Component[] colliders;

    void Awake()
    {
        base.Awake();

        // Update indexes this array at 0, 1 and 2, so the object needs at least three
        // BoxCollider2D components, taken in the order GetComponents returns them.
        colliders = GetComponents(typeof(BoxCollider2D)); 

        if (attackBytes != null && attackBytes.Length > 0)
        {
            attackSprites = convertBytesToSpriteArray(attackBytes);
            for (int i = 1; i <= attackSprites.Length; i++)
            {
                attackSprites[i - 1].name = "attack" + i;
            }
        }

        if (openBytes != null && openBytes.Length > 0)
        {
            openSprites = convertBytesToSpriteArray(openBytes);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Monitoring");
    }

    IEnumerator Monitoring()
    {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Idle((idleDone) => {
            if(idleDone == true) StartCoroutine(Attacking((attackDone) => {
                StartCoroutine("Monitoring");
            }));
        }));

        yield return null;
    }

    IEnumerator Attacking(Action<bool> attackDone)
    {
        if (attackSprites != null && attackSprites.Length > 0)
        {
            foreach (Sprite sprite in attackSprites)
            {
                spriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(attackSpeed);
            }

            spriteRenderer.sprite = openSprites[0];
        }
        yield return null;
        attackDone(true);
    }

    IEnumerator Idle(Action<bool> idleDone)
    {
        if (openSprites != null && openSprites.Length > 0)
        {
            // Plays the open frames six times over: with four frames at an idleSpeed of 0.05, idle
            // lasts 6 × 4 × 0.05 = 1.2 seconds.
            for (int i = 0; i < 6; i++)
            {
                foreach (Sprite sprite in openSprites)
                {
                    spriteRenderer.sprite = sprite;
                    yield return new WaitForSeconds(idleSpeed);
                }
            }
        }
        yield return null;
        idleDone(true);
    }

    private void Update()
    {
        Sprite s = spriteRenderer.sprite;

        // These branches only switch colliders on. Moving from attack4 to attack5 leaves collider
        // 0 on, so the colliders add up until a frame outside attack4 to attack11 turns all three
        // off.
        if (s.name == "attack4")
        {
            BoxCollider2D collider2D = (BoxCollider2D)colliders[0];
            collider2D.enabled = true;
        }
        else if(s.name == "attack5")
        {
            BoxCollider2D collider2D = (BoxCollider2D)colliders[1];
            collider2D.enabled = true;
        }
        else if (s.name == "attack6" 
            || s.name == "attack7"
            || s.name == "attack8"
            || s.name == "attack9"
            || s.name == "attack10"
            || s.name == "attack11")
        {
            BoxCollider2D collider2D = (BoxCollider2D)colliders[2];
            collider2D.enabled = true;
        }
        else
        {
            foreach(BoxCollider2D collider2D in colliders)
            {
                collider2D.enabled = false;
            }    
        }
    }
}
