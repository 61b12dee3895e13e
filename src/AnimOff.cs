using UnityEngine;

public class AnimOff : MonoBehaviour {
	private Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Stops the Animator first, then removes the whole object.
	/// </summary>
	public void Off(){
		anim.enabled = false;
		Destroy(gameObject);
	}
}
