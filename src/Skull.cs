/*
 * Cycles a trap through idle, attack and open phases and enables its BoxCollider2D only on certain
 * frames. Awake builds the attack and open sprite arrays and renames each frame by its 1-based
 * position, such as attack1 or open3. Update reads the name of the sprite being shown to switch
 * the collider. After a single waitTime delay, Monitoring runs the idle, attack and open
 * coroutines for one second each and then starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skull : EpicSpriteLoader
{
    [SerializeField]
    private TextAsset[] attackBytes;
    private Sprite[] attackSprites;

    [SerializeField]
    private TextAsset[] openBytes;
    private Sprite[] openSprites;

    [SerializeField]
    private float attackSpeed = 0.1f;

    [SerializeField]
    private float openSpeed = 0.1f;

    [SerializeField]
    private float waitTime = 1f;

    void Awake()
    {
        base.Awake();

        if (attackBytes != null && attackBytes.Length > 0)
        {
            attackSprites = convertBytesToSpriteArray(attackBytes);
            for (int i = 1; i <= attackSprites.Length; i++)
            {
                // Update matches on these names, so reordering or adding frames shifts which
                // frames arm the collider.
                attackSprites[i - 1].name = "attack" + i;
            }
        }

        if (openBytes != null && openBytes.Length > 0)
        {
            openSprites = convertBytesToSpriteArray(openBytes);
            for (int i = 1; i <= openSprites.Length; i++)
            {
                openSprites[i - 1].name = "open" + i;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("doWaitTime");
    }

    IEnumerator doWaitTime()
    {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine("Monitoring");
    }

    IEnumerator Monitoring()
    {
        StartCoroutine("Idle");
        // Each phase is cut off after one second even if its frames are not done: ten attack
        // frames at attackSpeed 0.1 fill the second, and any further frames would be skipped.
        yield return new WaitForSeconds(1f);
        StopCoroutine("Idle");

        StartCoroutine("Attacking");
        yield return new WaitForSeconds(1f);
        StopCoroutine("Attacking");

        StartCoroutine("Open");
        yield return new WaitForSeconds(1f);
        StopCoroutine("Open");


        // The next run starts before this one ends, so only one Monitoring is active at a time and
        // the three-second cycle repeats.
        StartCoroutine("Monitoring");
    }

    IEnumerator Attacking()
    {
        if (attackSprites != null && attackSprites.Length > 0)
        {
            foreach (Sprite sprite in attackSprites)
            {
                spriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(attackSpeed);
            }
            yield return null;
        }
    }

    IEnumerator Open()
    {
        if (openSprites != null && openSprites.Length > 0)
        {
            foreach (Sprite sprite in openSprites)
            {
                spriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(openSpeed);
            }
            yield return null;
        }
    }

    IEnumerator Idle()
    {
        if (attackSprites != null && attackSprites.Length > 0)
        {
            spriteRenderer.sprite = attackSprites[0];
        }
        yield return null;
    }

    private void Update()
    {
        Sprite s = spriteRenderer.sprite;

        // The collider is on for attack8 to attack10 and open1 to open3, and off for every other
        // frame, including the idle frame.
        if (s.name == "attack8"
            || s.name == "attack9"
            || s.name == "attack10"
            || s.name == "open1"
            || s.name == "open2"
            || s.name == "open3")
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
