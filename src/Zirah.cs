/*
 * Cycles a trap through idle, attack and open phases and enables its BoxCollider2D only on chosen
 * frames. Awake builds both sprite arrays and names each frame by its 1-based position, such as
 * attack3 or open5. Update reads that name from the sprite being shown to switch the collider.
 * Monitoring waits waitTime at the start of every cycle, then gives idle one second and attack and
 * open 1.5 seconds each before starting itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zirah : EpicSpriteLoader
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
                // Names follow frame order, so inserting a frame changes which frames arm the
                // collider.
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
        StartCoroutine("Monitoring");
    }

    IEnumerator Monitoring()
    {
        // Because the wait comes inside every cycle, each cycle lasts waitTime plus 4 seconds,
        // which is 5 seconds with the default.
        yield return new WaitForSeconds(waitTime);

        StartCoroutine("Idle");
        yield return new WaitForSeconds(1f);
        StopCoroutine("Idle");

        StartCoroutine("Attacking");
        // At an attackSpeed of 0.1, 1.5 seconds covers up to fifteen attack frames; any frames
        // after that are cut off.
        yield return new WaitForSeconds(1.5f);
        StopCoroutine("Attacking");

        StartCoroutine("Open");
        yield return new WaitForSeconds(1.5f);
        StopCoroutine("Open");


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

        // The collider is on for attack3 to attack7 and open1 to open5, and off for every other
        // frame, including the idle frame attack1.
        if (s.name == "attack3" 
            || s.name == "attack4" 
            || s.name == "attack5" 
            || s.name == "attack6"
            || s.name == "attack7" 
            || s.name == "open1" 
            || s.name == "open2" 
            || s.name == "open3" 
            || s.name == "open4"
            || s.name == "open5")
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
