/*
 * Once at start, sets the material's mask and effect-texture offsets to each sprite's first UV
 * minus this renderer sprite's first UV.
 */
using UnityEngine;

public class SpriteFX : MonoBehaviour {
	public Sprite texFX;
	public Sprite maskFX;

	void Start () 
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		
		Vector2 offset = maskFX.uv[0] - spriteRenderer.sprite.uv[0];
		spriteRenderer.material.SetVector("_MaskOffset", new Vector2(offset.x, offset.y));
		
		offset = texFX.uv[0] - spriteRenderer.sprite.uv[0];
		spriteRenderer.material.SetVector("_FXTexOffset", new Vector2(offset.x, offset.y));

	}

	void Update () 
	{
	}
}
