/*
 * Keeps a ScrollrectContent vertically inside this sprite's frame by writing a spring force into
 * it each frame when its top or bottom edge has moved inside.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Scrollrect : MonoBehaviour 
{
	public ScrollrectContent content;

	SpriteRenderer sr;
	Vector2 size;

	void Start () 
	{
		sr = GetComponent<SpriteRenderer>();
		size = sr.bounds.extents;
		Debug.Log("Bounds " + size);
		content.transform.SetParent(transform);
	}

	void Update () 
	{
		Vector3 local = content.transform.localPosition;
		local.x *= transform.localScale.x;
		local.y *= transform.localScale.y;


		float h = local.y + (1f - content.pivot.y) * content.height;
		float l = local.y - content.pivot.y * content.height;


		float delta = 0;
		Vector3 required = Vector3.zero;

		// Example: frame half-height 5 and content top at 4 give delta 1 and an upward force of
		// 10.
		delta = size.y - h;
		if (delta > 0)
		{
			required.y += 10 * delta;
		}

		delta = l + size.y;
		if (delta > 0)
		{
			required.y -= 10 * delta;
		}

		content.force = required;
	}
}
