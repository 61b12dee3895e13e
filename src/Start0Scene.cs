/*
 * Loads the Start scene in the background and holds its activation for six seconds, or for one
 * second after StartNow.
 */
using UnityEngine;
using System.Collections;

public class Start0Scene : MonoBehaviour {

	AsyncOperation game;
	bool waiting = true;
	float timer = 6.0f;

	// Use this for initialization
	void Start () {
		game = Application.LoadLevelAsync("Start");
		game.allowSceneActivation = false;
		StartCoroutine(Wait());
	}
	
	IEnumerator Wait () {
		while (waiting && timer > 0) {
			timer -= Time.deltaTime;
			yield return null;
		}
		while (timer > 0) {
			timer -= Time.deltaTime;
			yield return null;
		} 
		game.allowSceneActivation = true;
	}

	/// <summary>
	/// Sets the remaining time to one second even when less time remained. After activation it has
	/// no effect.
	/// </summary>
	public void StartNow () {
		timer = 1.0f;
		waiting = false;
	}
}
