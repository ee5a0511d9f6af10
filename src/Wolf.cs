/*
 * Moves the wolf back and forth between the position it has in Awake and endPos, switching between
 * an idle loop and a fly animation that plays once. Awake stores the home position and builds both
 * sprite arrays, and Start waits waitTime before the first leg. Each Patroling leg turns the wolf
 * when its direction changes and shows idle while it waits. It then stops idle, plays the fly
 * frames once, lerps over time seconds and starts the reverse leg.
 */
using System.Collections;
using UnityEngine;

public class Wolf : EpicSpriteLoader
{
    private Vector3 startPos;

    [SerializeField]
    private Vector3 endPos;

    [SerializeField]
    private TextAsset[] idleBytes;

    [SerializeField]
    private TextAsset[] flyBytes;

    private Sprite[] idleSprites;
    private Sprite[] flySprites;

    [SerializeField]
    private bool isFacingLeft = true;

    [SerializeField]
    private float waitTime = 1f;

    [SerializeField]
    private float time = 1.5f;

    private float idleSpeed = 0.1f;

    private float flySpeed = 0.1f;

    [SerializeField]
    private bool isWaiting = true;

    void Awake()
    {
        base.Awake();
        // This position is recorded before any movement, so Patroling can find the leg that leaves
        // home by comparing against this field.
        startPos = transform.position;

        if (idleBytes != null && idleBytes.Length > 0)
        {
            idleSprites = convertBytesToSpriteArray(idleBytes);
        }

        if(flyBytes != null && flyBytes.Length > 0)
        {
            flySprites = convertBytesToSpriteArray(flyBytes);
        }
    }

    void Start()
    {   
        StartCoroutine("StartAfterWait");
    }

    IEnumerator StartAfterWait()
    {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Patroling(startPos, endPos, true));
    }

    IEnumerator Patroling(Vector3 startPos, Vector3 endPos, bool facingLeft)
    {

        if (isFacingLeft != facingLeft)
        {
            transform.Rotate(0, 180, 0);
            isFacingLeft = facingLeft;
        }

        StartIdleAnimation();

        // With isWaiting set, every leg pauses 1.5 seconds; otherwise only the leg starting at
        // home pauses, because the startPos parameter is compared with the field this.startPos.
        if (isWaiting)
        {
            yield return new WaitForSeconds(1.5f);
        }else if(startPos == this.startPos)
        {
            yield return new WaitForSeconds(1.5f);
        }

        // StopAllAnimation shows the first idle frame, and the fly frames then replace it.
        StopAllAnimation();
        StartFlyAnimation();

        float i = 0.0f;
        // With time 1.5, rate is about 0.67, so i reaches 1 and the wolf reaches endPos after
        // about 1.5 seconds.
        float rate = 1 / time;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return new WaitForEndOfFrame();
        }

        
        // Each leg starts the next one and ends, so the legs don't nest.
        StartCoroutine(Patroling(endPos, startPos, !facingLeft));
        
    }

    IEnumerator IdleAnimation()
    {
        if (idleSprites != null && idleSprites.Length > 0)
        {
            while (true)
            {
                foreach (Sprite idle in idleSprites)
                {
                    spriteRenderer.sprite = idle;
                    yield return new WaitForSeconds(idleSpeed);
                }
            }
        }
    }

    IEnumerator FlyAnimation()
    {
        if (flySprites != null && flySprites.Length > 0)
        {
            
            foreach (Sprite fly in flySprites)
            {
                spriteRenderer.sprite = fly;
                yield return new WaitForSeconds(flySpeed);
            }
            yield return null;
        }
    }

    public void StartIdleAnimation()
    {
        StartCoroutine("IdleAnimation");
    }

    public void StartFlyAnimation()
    {
        StartCoroutine("FlyAnimation");
    }

    public void StopAllAnimation()
    {
        StopCoroutine("IdleAnimation");
        StopCoroutine("FlyAnimation");
        if (idleSprites != null && idleSprites.Length > 0)
        {
            spriteRenderer.sprite = idleSprites[0];
        }
    }
}
