/*
 * Mixes two skin textures by a blend value inside the shape of the renderer's sprite, which serves
 * as the mask. Init gives the renderer its own material copy and binds both skins, the blend and
 * the mask sprite's scale and offset within its texture. Update retries Init until a material is
 * assigned. SetSkin and SetBlend store their arguments first, then either run Init or write
 * straight to the existing copy.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
[ExecuteInEditMode]
public class MaskedSprite2 : MonoBehaviour {
	public Material material;
	public Sprite skin1;
	public Sprite skin2;
	public float blend;

	public bool inited = false;
	SpriteRenderer sr;

	void Start() {
		Init();
	}

	void Init() {
		if (material == null) return;

		sr = GetComponent<SpriteRenderer>();
		
		Sprite mask = sr.sprite;

		Material m = new Material(material);
		sr.sharedMaterial = m;
		
		sr.sharedMaterial.SetTexture("_SkinTex1", skin1.texture);
		sr.sharedMaterial.SetTexture("_SkinTex2", skin2.texture);
		sr.sharedMaterial.SetFloat("_Blend", blend);

		// Maps the sprite rect into its texture. A sprite 64 pixels high at y 192 in a 256-high
		// texture gives scaleY 4 and offsetY 0.75.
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

	/// <summary>
	/// The blend argument is stored, so Init applies it when the component is not initialised yet.
	/// </summary>
	public void SetSkin(Sprite skin1, Sprite skin2, float blend, Sprite mask = null) {
		if (sr == null) sr = GetComponent<SpriteRenderer>();
		if (mask != null) sr.sprite = mask;
		this.skin1 = skin1;
		this.skin2 = skin2;
		this.blend = blend;
		if (!inited) {
			Init();
		} else {
			// The mask is read back from the renderer, so a null mask argument keeps the current
			// sprite.
			mask = sr.sprite;
			
			sr.sharedMaterial.SetTexture("_SkinTex1", skin1.texture);
			sr.sharedMaterial.SetTexture("_SkinTex2", skin2.texture);
			sr.sharedMaterial.SetFloat("_Blend", blend);
			
			float scaleX = mask.texture.width / mask.rect.width;
			float scaleY = mask.texture.height / mask.rect.height;
			float offsetX = mask.rect.x / mask.texture.width;
			float offsetY = mask.rect.y / mask.texture.height;
			
			Vector4 scaleOffset = new Vector4(scaleX, scaleY, offsetX, offsetY);
			sr.sharedMaterial.SetVector("_ScaleOffset", scaleOffset);
		}
	}

	public void SetBlend(float blend) {
		this.blend = blend;
		if (!inited) {
			Init();
		} else {
			// Once the component is initialised, only the blend changes, and the skins and mask
			// keep their last values.
			sr.sharedMaterial.SetFloat("_Blend", blend);
		}
	}
}
