using UnityEngine;

[ExecuteInEditMode]
public class Block : MonoBehaviour {
    public Transform parent;

    // Use this for initialization
    void Start () {
        if (parent == null) parent = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
        if (parent != null)
        {
            // Cancels the parent's scale so this object keeps unit world scale; a zero parent axis
            // gives infinity.
            transform.localScale = new Vector3(1f / parent.localScale.x, 1f / parent.localScale.y, 1f / parent.localScale.z);
        }
	}
}
