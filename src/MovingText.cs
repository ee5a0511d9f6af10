/*
 * After waitTime, slides the object over about time seconds from its start position toward a
 * target point. The target keeps the current X and a Z of 0, and its Y is recomputed every frame
 * from the screen height, objReference's Y and offsetY.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovingText : MonoBehaviour
{   
    [SerializeField]
    GameObject objReference;
    Vector3 startPos;
    [SerializeField]
    float waitTime = 1;
    [SerializeField]
    float time = 8;
    [SerializeField]
    float offsetY = 200;

    // Use this for initialization
    void Start () {
        startPos = transform.position;
        StartAnimation();
    }

    void StartAnimation() {
        StartCoroutine("MovingAnimation");
    }
    IEnumerator MovingAnimation () {
        yield return new WaitForSeconds(waitTime);
        float i = 0f;
        float rate = 1/time;
        while (i < 1) {
            i += Time.deltaTime * rate;
            // The target Y is (Screen.height - reference Y + Screen.height * offsetY) / 2. For
            // example, with a height of 600, a reference Y of 100 and an offsetY of 0.5, it gives
            // (600 - 100 + 300) / 2 = 400.
            transform.position = Vector3.Lerp(
                startPos, 
                new Vector3(transform.position.x,
                (Screen.height - 
                    objReference.transform.position.y + 
                    Screen.height * offsetY) / 2.0f, 0),
                    i);
            yield return new WaitForEndOfFrame();
        }
        
    }
}
