/*
 * Turns the serialized image-byte assets into sprites in Awake and shows the first one on the
 * attached SpriteRenderer. Once StartAnimation is called, the sprites are cycled forever at a
 * fixed interval. Awake must run first, because the coroutine reads the sprites array that Awake
 * fills.
 */
using UnityEngine;
using System.Collections;

public class EpicSpriteLoader : MonoBehaviour {

	[SerializeField]
	TextAsset[] imagesArray;

	[SerializeField]
	float sprSpeed = 0.1f;
	
	protected Sprite[] sprites;
	protected SpriteRenderer spriteRenderer;

	// Use this for initialization
	protected void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		
		if (imagesArray != null && imagesArray.Length > 0) {
			sprites = convertBytesToSpriteArray(imagesArray);
		}
		
		if (sprites != null && sprites.Length > 0) {			
			spriteRenderer.sprite = sprites[0];
		}

	}
	
	/// <summary>
	/// If there are no sprites, the coroutine ends at once. Otherwise it never exits on its own and
	/// shows one frame every sprSpeed seconds.
	/// </summary>
	IEnumerator SprAnim ()
	{		
		if (sprites != null && sprites.Length > 0) {			
			
			while (true) {
				foreach (Sprite spr in sprites) {
					spriteRenderer.sprite = spr;				
					yield return new WaitForSeconds (sprSpeed);
				}
			}
		}					
	}
	
	protected void StartAnimation ()
	{
		StartCoroutine (SprAnim ());		
	}
	
	protected Sprite[] convertBytesToSpriteArray (TextAsset[] input)
	{
		if (input != null && input.Length > 0) {
			Sprite[] sprArray = new Sprite[input.Length];
			for (int i = 0; i < input.Length; i++) {
				TextAsset item = input [i];
				// LoadImage replaces the 64x64 size and format with the decoded image's own size
				// and format.
				Texture2D t2d = new Texture2D (64, 64, TextureFormat.RGBA4444, false);
				t2d.LoadImage (item.bytes);
				
				// The pivot is at the centre, at 100 pixels per unit, so a 128x64 image becomes
				// 1.28 by 0.64 world units.
				sprArray [i] = Sprite.Create (t2d, new Rect (0, 0, t2d.width, t2d.height),
                                   new Vector2 (0.5f, 0.5f), 100);
			}
			return sprArray;
		} else
			return null;				
	}
}
