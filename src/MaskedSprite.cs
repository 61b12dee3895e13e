/*
 * Draws a skin texture through the shape of the SpriteRenderer's sprite, which acts as a mask.
 * Init gives the renderer its own copy of the assigned material, binds the skin texture and passes
 * the mask sprite's scale and offset within its texture. Update retries Init each frame until it
 * succeeds. SetSkin and SetMask either run Init or update the existing copy directly.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
[ExecuteInEditMode]
public class MaskedSprite : MonoBehaviour {
	public Material material;
	public Sprite skin;

	public bool inited = false;
	SpriteRenderer sr;

	void Start() {
		Init();
	}

	void Init() {
		// With no material, inited stays false, so Update calls Init again on the next frame.
		if (material == null) return;

		sr = GetComponent<SpriteRenderer>();
		
		Sprite mask = sr.sprite;

		Material m = new Material(material);
		sr.sharedMaterial = m;

		sr.sharedMaterial.SetTexture("_SkinTex", skin.texture);

		// Relates the mask's rect to its whole texture. A sprite 128 pixels wide at x 256 in a
		// 512-wide texture gives scaleX 4 and offsetX 0.5.
		float scaleX = mask.texture.width / mask.rect.width;
		float scaleY = mask.texture.height / mask.rect.height;
		float offsetX = mask.rect.x / mask.texture.width;
		float offsetY = mask.rect.y / mask.texture.height;
		
		Vector4 scaleOffset = new Vector4(scaleX, scaleY, offsetX, offsetY);
		sr.sharedMaterial.SetVector("_ScaleOffset", scaleOffset);

		inited = true;
	}

	void Update() {
		if (!inited) Init();
	}

	public void SetSkin(Sprite newSkin, Sprite newMask = null) {
		if (sr == null) sr = GetComponent<SpriteRenderer>();
		if (newMask != null) sr.sprite = newMask;
		skin = newSkin;
		if (!inited) {
			Init();
		} else {
			// The mask is read from the renderer, so a null newMask keeps the current sprite.
			Sprite mask = sr.sprite;
			
			sr.sharedMaterial.SetTexture("_SkinTex", skin.texture);

			float scaleX = mask.texture.width / mask.rect.width;
			float scaleY = mask.texture.height / mask.rect.height;
			float offsetX = mask.rect.x / mask.texture.width;
			float offsetY = mask.rect.y / mask.texture.height;
			
			Vector4 scaleOffset = new Vector4(scaleX, scaleY, offsetX, offsetY);
			sr.sharedMaterial.SetVector("_ScaleOffset", scaleOffset);
		}
	}

	public void SetMask(Sprite newMask, Sprite newSkin = null) {
		if (sr == null) sr = GetComponent<SpriteRenderer>();
		sr.sprite = newMask;
		if (newSkin != null) skin = newSkin;
		if (!inited) {
			Init();
		} else {
			Sprite mask = sr.sprite;
			
			sr.sharedMaterial.SetTexture("_SkinTex", skin.texture);
			
			float scaleX = mask.texture.width / mask.rect.width;
			float scaleY = mask.texture.height / mask.rect.height;
			float offsetX = mask.rect.x / mask.texture.width;
			float offsetY = mask.rect.y / mask.texture.height;
			
			Vector4 scaleOffset = new Vector4(scaleX, scaleY, offsetX, offsetY);
			sr.sharedMaterial.SetVector("_ScaleOffset", scaleOffset);
		}
	}

	public void SetScale(Vector2 scale) {
		if (sr == null) sr = GetComponent<SpriteRenderer>();
		// Sets the scale directly and zeroes the offset. A later SetSkin or SetMask recomputes
		// both from the mask.
		Vector4 scaleOffset = new Vector4(scale.x, scale.y, 0, 0);
		sr.sharedMaterial.SetVector("_ScaleOffset", scaleOffset);
	}
}
