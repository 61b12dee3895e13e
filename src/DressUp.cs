using UnityEngine;

/// <summary>
/// Inspector hook: assigning a dress dresses the duck with it on the next frame, then the field is
/// cleared so it fires only once.
/// </summary>
public class DressUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public Dress dress;

	// Update is called once per frame
	void Update () {

        if (dress != null)
        {
            Duck.Instance().DressUp(dress, true);
            dress = null;
        }
    }
}
