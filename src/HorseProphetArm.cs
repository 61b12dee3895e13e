/*
 * Plays the arm's Show animation whenever a showThink GameAction fires, then hides it 3 seconds
 * later. Because pending Hide calls are cancelled first, repeated events restart the timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HorseProphetArm : MonoBehaviour {
	Animator anim;

	void Awake() {
		anim = GetComponent<Animator> ();
	}

	void Start() {
		GameAction.AddListener (GameAction.Type.showThink, OnShowThink);
	}

	void OnShowThink(List<object> list) {
		Show ();
	}

	public void Show() {
		anim.SetTrigger ("Show");

		CancelInvoke ("Hide");
		Invoke ("Hide", 3f);
	}

	public void Hide() {
		anim.SetTrigger ("Hide");
	}
}
