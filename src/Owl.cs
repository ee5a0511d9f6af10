/*
 * Loops an idle animation until a ray cast from the owl hits an object named Gondola, then loops
 * the fly animation, moves the owl away and destroys it. Awake builds both sprite arrays from the
 * serialized TextAssets, and Start begins the idle loop. FixedUpdate casts one ray, or two when
 * isTwoRaycast is set, on every physics step, while Update only draws the same rays for debugging.
 * The isHit latch lets only the first hit act: it stops the idle loop, starts the fly loop and
 * runs Fly, which ends by destroying the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Owl : EpicSpriteLoader
{
    private Sprite[] idleSprites;
    private Sprite[] flySprites;


    [SerializeField]
    private TextAsset[] idleBytes;

    [SerializeField]
    private TextAsset[] flyBytes;

    [SerializeField]
    private float idleSpeed;

    [SerializeField]
    private float flySpeed;

    /// <summary>
    /// Reach of the first ray in world units; with the defaults the ray starts 30 units below the
    /// position and runs 60 units along the owl's local negative x axis.
    /// </summary>
    [SerializeField]
    private float raycast = 60;

    [SerializeField]
    private float raycastOffY = -30f;

    [SerializeField]
    private float raycastDirX = -1f;

    [SerializeField]
    private bool isTwoRaycast;

    [SerializeField]
    private float raycast2 = 60;

    [SerializeField]
    private float raycastOffY2 = -30f;

    [SerializeField]
    private float raycastDirX2 = -1f;

    [SerializeField]
    private float raycastOffX;

    [SerializeField]
    private float raycastDirY;

    [SerializeField]
    private float raycastOffX2;

    [SerializeField]
    private float raycastDirY2;

    /// <summary>
    /// Set to true on the first Gondola hit, so later hits from either ray start no second flight.
    /// </summary>
    private bool isHit;


    [SerializeField]
    private float flyOffsetX = -200f;

    [SerializeField]
    private float flyOffsetY = 1000f;

    void Awake()
    {
        // Calls the base Awake explicitly, because this method takes its place as the one Unity
        // invokes.
        base.Awake();
        if(idleBytes != null && idleBytes.Length > 0)
        {
            idleSprites = convertBytesToSpriteArray(idleBytes);
        }
        if (flyBytes != null && flyBytes.Length > 0)
        {
            flySprites = convertBytesToSpriteArray(flyBytes);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        StartIdleAnimation();
    }

    IEnumerator IdleAnimation()
    {
        if (idleSprites != null && idleSprites.Length > 0)
        {
            // Repeats the frames forever, one frame every idleSpeed seconds; only StopCoroutine
            // with this name ends it.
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
            while (true)
            {
                foreach (Sprite fly in flySprites)
                {
                    spriteRenderer.sprite = fly;
                    yield return new WaitForSeconds(flySpeed);
                }
            }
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

    private void Update()
    {
        Vector3 origin = new Vector3(this.transform.position.x + raycastOffX, this.transform.position.y + raycastOffY, this.transform.position.z);
        // The drawn segment is the direction scaled by raycast, so it matches the cast's reach
        // only when (raycastDirX, raycastDirY) has length one, as with the defaults.
        Vector3 direction = this.transform.TransformDirection(new Vector3(raycastDirX, raycastDirY, 0)) * raycast;

        Debug.DrawRay(origin, direction, Color.red);

        if (isTwoRaycast)
        {
            origin = new Vector3(this.transform.position.x + raycastOffX2, this.transform.position.y + raycastOffY2, this.transform.position.z);
            direction = this.transform.TransformDirection(new Vector3(raycastDirX2, raycastDirY2, 0)) * raycast2;
            Debug.DrawRay(origin, direction, Color.red);
        }
        
    }

    IEnumerator Fly(Vector3 startPos, Vector3 endPos, float time)
    {
        yield return new WaitForSeconds(0.25f);
        float i = 0.0f;
        // i runs from 0 to 1 over about time seconds: with time 10, rate is 0.1, so at 60 frames
        // per second i grows by about 0.0017 a frame and the move takes about 600 frames; Lerp
        // clamps i above 1, so the last frame lands on endPos.
        float rate = 1 / time;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            this.transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }

        // Destroying the object also stops every coroutine still running on it, including the fly
        // loop.
        Destroy(this.gameObject);
    }

    void FixedUpdate()
    {
        Vector3 origin = new Vector3(this.transform.position.x + raycastOffX, this.transform.position.y + raycastOffY, this.transform.position.z);
        Vector3 direction = this.transform.TransformDirection(new Vector3(raycastDirX, raycastDirY, 0));

        // Physics2D takes Vector2 values, so z is dropped; the cast reports the first collider
        // along the ray within raycast units.
        RaycastHit2D hit = Physics2D.Raycast(origin, direction, raycast);

        if (hit.collider != null)
        {
            // Only an exact GameObject name match counts; any other collider is ignored and the
            // second ray is still checked.
            if (hit.collider.gameObject.name.Equals("Gondola"))
            {
                if (isHit == false)
                {
                    Debug.Log("hit the bird");
                    isHit = true;
                    StopAllAnimation();
                    StartFlyAnimation();
                    // The target is offset from the current position by flyOffsetX and flyOffsetY,
                    // which default to 200 left and 1000 up.
                    Vector3 endPos = new Vector3(this.transform.position.x + flyOffsetX, this.transform.position.y + flyOffsetY, this.transform.position.z);
                    StartCoroutine(Fly(transform.position, endPos, 10));
                    return;
                }
            }
        }

        if (isTwoRaycast)
        {
            origin = new Vector3(this.transform.position.x + raycastOffX2, this.transform.position.y + raycastOffY2, this.transform.position.z);
            direction = this.transform.TransformDirection(new Vector3(raycastDirX2, raycastDirY2, 0));
            RaycastHit2D hit2 = Physics2D.Raycast(origin, direction, raycast2);
            if (hit2.collider != null)
            {
                if (hit2.collider.gameObject.name.Equals("Gondola"))
                {
                    if (isHit == false)
                    {
                        Debug.Log("hit the bird");
                        isHit = true;
                        StopAllAnimation();
                        StartFlyAnimation();
                        Vector3 endPos = new Vector3(this.transform.position.x - 200, this.transform.position.y + 1000, this.transform.position.z);
                        StartCoroutine(Fly(transform.position, endPos, 10));
                        return;
                    }
                }
            }
        }


    }
}
