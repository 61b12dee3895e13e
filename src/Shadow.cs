/*
 * Keeps a shadow under the duck each frame at its own height, moving it left, narrowing it and
 * fading it as the duck rises.
 */
using UnityEngine;

public class Shadow : MonoBehaviour 
{
	public Duck duck;
	public AnimationCurve shadowAnim;

	private SpriteRenderer sr;

	public Vector3 shift;

	private void Start()
	{
		sr = GetComponentInChildren<SpriteRenderer>();
	}

	private void LateUpdate()
	{
		Vector3 duckPos = duck.transform.position;

		// The value is capped at 0.3. At 0 the shadow moves 0.14 left, with x scale 0.72 and alpha
		// 219/255, and at 0.3 these become 0.2, 0.6 and about 166/255.
		float duckElevation = duckPos.y + 2.0625f - 0.8125f;
		if (duckElevation > 0.3f)
			duckElevation = 0.3f;

		duckPos.y = transform.position.y;

		transform.position = duckPos + shift + (0.7f + duckElevation) * 0.2f * Vector3.left;

		Vector3 scale = transform.localScale;
		scale.x = 1f - (0.7f + duckElevation) / 2.5f;
		transform.localScale = scale;

		Color c = sr.color;
		c.a = 219 * (1 - duckElevation / 1.25f) / 255;
		sr.color = c;
	}
}
