/*
 * Reports scene2Loaded, then loads build index 2 in the background and activates it after two
 * seconds, spinning loadImg meanwhile.
 */
using UnityEngine;
using System.Collections;

public class StartScene : MonoBehaviour {
	public Transform loadImg;
	
	AsyncOperation game;
	float timer = 2.0f;

	// Use this for initialization
	void Start () {
		GameAction.TriggerAction(GameAction.Type.scene2Loaded);

		game = Application.LoadLevelAsync(2);
		game.allowSceneActivation = false;
		StartCoroutine(Wait());
	}
	
	IEnumerator Wait () {
		while (timer > 0) {
			timer -= Time.deltaTime;
			yield return null;
		} 
		game.allowSceneActivation = true;
	}

	// Update is called once per frame
	void Update () {
		// Turns 200 degrees per second about the z axis, whatever the frame rate.
		loadImg.Rotate(new Vector3(0, 0, 200*Time.deltaTime));
	}
}
