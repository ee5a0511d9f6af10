using UnityEngine;

/// <summary>
/// Only starts the shared sprite animation, with no movement or collider logic.
/// </summary>
public class GateTotem : EpicSpriteLoader
{
    // Use this for initialization
    void Start () {
        StartAnimation();
    }
}
