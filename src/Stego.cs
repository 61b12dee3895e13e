/*
 * Bang fires an animation and plays a sound that stops after one second; when deleteall is set, it
 * first erases every PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stego : MonoBehaviour {
	public Animator anim;
	public AudioSource sound;
	public bool deleteall;

	public void Bang () {
		if (deleteall) {
			PlayerPrefs.DeleteAll(); PlayerPrefs.Save();	
		}
		anim.SetTrigger("Bang");
		sound.Play();
		// StopSound is looked up by name, so renaming it stops this call from working.
		Invoke("StopSound", 1);
	}

	void StopSound () {
		sound.Stop();
	}
}
