/*
 * Scales a background sprite every frame, in edit mode too, so it exactly fills an orthographic
 * camera's view, dividing out the parent's scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Resizer : MonoBehaviour
{
	public Camera cam;
	public SpriteRenderer back;
	public Transform parent;

	void Start()
	{
	}
	
	void Update()
	{
		if (cam == null || back == null)
			return;

		if (!cam.orthographic)
			return;

		float height = Screen.height;
		float width = Screen.width;
		float aspect = width / height;
		float worldScreenWidth = aspect * 2f * cam.orthographicSize;
		float OrigObjWidth = back.sprite.rect.width / back.sprite.pixelsPerUnit;
		// Example: 16:9 screen and size 5 give 17.78 units; a 1024-pixel sprite at 100 per unit is
		// 10.24, so x scale 1.74.
		float newX = worldScreenWidth / OrigObjWidth;

		float worldScreenHeight = 2f * cam.orthographicSize;
		float OrigObjHeight = back.sprite.rect.height / back.sprite.pixelsPerUnit;
		float newY = worldScreenHeight / OrigObjHeight;

		Vector3 p = Vector3.one;
		if (parent != null)
		{
			p = parent.localScale;
		}
		back.transform.localScale = new Vector3(newX / p.x, newY / p.y, newX / p.z);
	}
}
