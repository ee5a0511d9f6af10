/*
 * Loops an idle animation from Start and can switch to a looping jump animation. Both sprite
 * arrays are built from serialized TextAssets in Start, and both loops write to the same sprite
 * renderer. A switch should therefore go through StopAllAnimation, which stops both loops by name
 * and shows the first idle frame.
 */
using System.Collections;
using UnityEngine;

public class PeopleSprite : EpicSpriteLoader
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

    // Start is called before the first frame update
    void Start()
    {
        // The sprites are built here rather than in Awake, so they exist only once Start has run;
        // calling StartJumpAnimation earlier finds jumpSprites null, and that loop ends at once.
        if(idleImages != null && idleImages.Length > 0)
        {
            idleSprites = convertBytesToSpriteArray(idleImages);
        }
        if(jumpImages != null && jumpImages.Length > 0)
        {
            jumpSprites = convertBytesToSpriteArray(jumpImages);
        }
        StartIdleAnimation();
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

    IEnumerator JumpAnimation()
    {
        if (jumpSprites != null && jumpSprites.Length > 0)
        {
            while (true)
            {
                foreach (Sprite jump in jumpSprites)
                {
                    spriteRenderer.sprite = jump;
                    // Each frame shows for jumpSpeed seconds, and the cycle repeats until it is
                    // stopped.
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
        if (idleSprites != null && idleSprites.Length > 0)
        {
            spriteRenderer.sprite = idleSprites[0];
        }
    }
}
