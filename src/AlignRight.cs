/*
 * Each frame, even in edit mode, pins this object's x to the right edge of the camera's view.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignRight : MonoBehaviour {
    public Camera cam;

	void Start () {
	}
	
	void Update () {
        if (cam == null) return;

        // Half the view width: orthographicSize times the screen aspect.
        float rightWorld = Screen.width * cam.orthographicSize / Screen.height;

        Vector3 posInCam = cam.transform.position;
        posInCam.y = transform.position.y;
        posInCam.z = transform.position.z;
        posInCam = posInCam + rightWorld * Vector3.right;
        transform.position = posInCam;
	}
}
