/*
 * Loops a jump animation from Start after a delay of waitTime seconds, and can also loop an idle
 * animation. Both sprite arrays are built from serialized TextAssets in Start. During the delay
 * the renderer keeps whatever sprite it already had.
 */
using System.Collections;
using UnityEngine;

public class PeopleSpriteJump : EpicSpriteLoader
{
    private Sprite[] idleSprites;
    private Sprite[] jumpSprites;


    [SerializeField]
    private TextAsset[] idleImages;

    [SerializeField]
    private TextAsset[] jumpImages;

    [SerializeField]
    private float idleSpeed;

    [SerializeField]
    private float jumpSpeed;

    [SerializeField]
    private float waitTime;

    // Start is called before the first frame update
    void Start()
    {
        if (idleImages != null && idleImages.Length > 0)
        {
            idleSprites = convertBytesToSpriteArray(idleImages);
        }
        if (jumpImages != null && jumpImages.Length > 0)
        {
            jumpSprites = convertBytesToSpriteArray(jumpImages);
        }
        StartJumpAnimation();
    }

    IEnumerator IdleAnimation()
    {
        // Null or empty idle frames end the coroutine at once and leave the current sprite in
        // place.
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

    IEnumerator JumpAnimation()
    {
        // The delay sits inside the named coroutine, so StopCoroutine("JumpAnimation") during the
        // delay cancels the jump before its first frame.
        yield return new WaitForSeconds(waitTime);
        if (jumpSprites != null && jumpSprites.Length > 0)
        {
            while (true)
            {
                foreach (Sprite jump in jumpSprites)
                {
                    spriteRenderer.sprite = jump;
                    yield return new WaitForSeconds(jumpSpeed);
                }
            }
        }
    }

    public void StartIdleAnimation()
    {
        StartCoroutine("IdleAnimation");
    }

    public void StartJumpAnimation()
    {
        StartCoroutine("JumpAnimation");
    }

    public void StopAllAnimation()
    {
        StopCoroutine("IdleAnimation");
        StopCoroutine("JumpAnimation");
        // Resets to the first idle frame only when idle frames exist; otherwise the last frame
        // shown stays.
        if (idleSprites != null && idleSprites.Length > 0)
        {
            spriteRenderer.sprite = idleSprites[0];
        }
    }
}
