/*
 * Switches a ticket between usable (collider enabled, opaque) and inactive (collider disabled, 30%
 * alpha).
 */
using UnityEngine;

public class Ticket : MonoBehaviour {
	public BoxCollider2D col;
	public SpriteRenderer sr;

	public void Activate() {
		col.enabled = true;
		sr.color = Color.white;
	}

	public void Disactivate() {
		col.enabled = false;
		Color c = Color.white;
		c.a = 0.3f;
		sr.color = c;
	}
}
