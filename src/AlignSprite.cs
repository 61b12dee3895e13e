/*
 * Each frame, even in edit mode, moves this object to the point of the camera view named by
 * alignPoint, keeping its own z.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignSprite : MonoBehaviour
{
    public Camera cam;
    public Vector2 alignPoint;

    void Start()
    {

    }

    void Update()
    {
        if (cam == null) return;

        float leftWorld = Screen.width * cam.orthographicSize / Screen.height;
        float upWorld = cam.orthographicSize;

        Vector3 posInCam = cam.transform.position;
        posInCam.z = transform.position.z;
        // alignPoint counts half-views, so (-1, 1) is the top-left corner and (0, 0) the camera
        // centre.
        posInCam = posInCam + leftWorld * Vector3.right * alignPoint.x + upWorld * Vector3.up * alignPoint.y;
        transform.position = posInCam;
    }
}
