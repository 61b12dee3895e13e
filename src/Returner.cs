using UnityEngine;

public class Returner : MonoBehaviour {

    public Vector3 pos;

    public bool setPos;

    Vector3 vel;

	// Use this for initialization
	void Start () {
        // When set, the start position becomes the target; cleared so it is captured only once.
        if (setPos)
            pos = transform.position;

        setPos = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Eases toward pos with about a 0.2 second smoothing time.
        transform.position = Vector3.SmoothDamp(transform.position, pos, ref vel, 0.2f);
	}
}
