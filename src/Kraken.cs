/*
 * Plays the inherited animation in place while Update keeps one polygon collider enabled for the
 * current frame. Awake names the frames attack0, attack1 and so on in order. Update maps names
 * attack0 through attack9 to collider indices 0 through 9. Any other name leaves the colliders as
 * they are.
 */
using UnityEngine;

public class Kraken : EpicSpriteLoader
{
    // Colliders
    private Component[] compsCollider;

    // Use this for initialization
    void Awake() {
        base.Awake();
        // Frame i pairs with the i-th PolygonCollider2D returned here. There must be a collider
        // for every frame index that Update can reach.
        compsCollider = gameObject.GetComponents(typeof(PolygonCollider2D));
        for(int i = 0; i < sprites.Length; i++) {
            sprites[i].name = "attack" + i;
        }
    }
    // Use this for initialization
    void Start () {
        StartAnimation();
    }
    void Update() {
        // Collider
        switch(spriteRenderer.sprite.name) {
            case "attack0":
                activateCollider(0);
                break;
            case "attack1":
                activateCollider(1);
                break;
            case "attack2":
                activateCollider(2);
                break;
            case "attack3":
                activateCollider(3);
                break;
            case "attack4":
                activateCollider(4);
                break;
            case "attack5":
                activateCollider(5);
                break;
            case "attack6":
                activateCollider(6);
                break;
            case "attack7":
                activateCollider(7);
                break;
            case "attack8":
                activateCollider(8);
                break;
            case "attack9":
                activateCollider(9);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Every polygon collider is disabled first, so only the collider at idx stays on. idx must be
    /// below the number of colliders found in Awake.
    /// </summary>
    void activateCollider(int idx) {
        foreach (Collider2D collider in compsCollider) {
            collider.enabled = false;
        }
        ((PolygonCollider2D) compsCollider[idx]).enabled = true;
    }
}
