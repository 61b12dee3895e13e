/*
 * Pops up a thought bubble. Show refuses while showing is set or GameAction disallows showThink.
 * Otherwise it loads the sprites into target, and AnimCoroutine scales the object up along curve1
 * over 0.3 s, holds for 3 s, raises hideThink, then shrinks it along curve2 by running timer back
 * to 0. showing is cleared only after the shrink ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThinkAnim : MonoBehaviour {

	public AnimationCurve curve1;
	public AnimationCurve curve2;
	public SpriteAnimator target;

	private float animLength = 0.3f;
	private float timer;

	public AudioClip thinkSound;

	// Use this for initialization
	void Start () {
		transform.localScale = Vector3.zero;
	}

	public void Show(Sprite[] sprites) {
		if (!GameAction.Allowed(GameAction.Type.showThink)) return;
		if (showing) return;
		AudioPlayer.Instance().Play(thinkSound, false, true);
		GameAction.TriggerAction(GameAction.Type.showThink);
		showing = true;
		StartCoroutine(AnimCoroutine());
		target.sprites.Clear();
		target.sprites.AddRange(sprites);
		target.GetComponent<SpriteRenderer>().sprite = sprites [0];
	}

	private bool showing = false;

	private IEnumerator AnimCoroutine() {
		while (timer < animLength) {
			float scale = curve1.Evaluate(timer / animLength);
			transform.localScale = new Vector3(scale, scale, scale);
			timer += Time.deltaTime;
			yield return null;
		}
		// The loop can stop with timer past animLength, so it is clamped and evaluated once more
		// to end exactly on curve1's last value.
		timer = animLength;
		{
			float scale = curve1.Evaluate(timer / animLength);
			transform.localScale = new Vector3(scale, scale, scale);
		}

		yield return new WaitForSeconds(3.0f);

		GameAction.TriggerAction(GameAction.Type.hideThink);

		while (timer > 0) {
			float scale = curve2.Evaluate(timer / animLength);
			transform.localScale = new Vector3(scale, scale, scale);
			timer -= Time.deltaTime;
			yield return null;
		}
		timer = 0;
		{
			float scale = curve2.Evaluate(timer / animLength);
			transform.localScale = new Vector3(scale, scale, scale);
		}
		showing = false;
	}

}
