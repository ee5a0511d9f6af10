using UnityEngine;

/// <summary>
/// Only plays the animation provided by the base class.
/// </summary>
public class Totem : EpicSpriteLoader
{
    // Start is called before the first frame update
    void Start()
    {
        StartAnimation();
    }
}
