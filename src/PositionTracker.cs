/*
 * Keeps this object at its target's position plus a fixed shift and at the target's rotation, in
 * edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionTracker : MonoBehaviour
{
    public Transform target;
    public Vector3 shift;

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            transform.position = target.position + shift;
            transform.rotation = target.rotation;

            Vector3 sign = new Vector3(Mathf.Sign(transform.localScale.x), Mathf.Sign(transform.localScale.y), Mathf.Sign(transform.localScale.z));
            // Scale becomes the reciprocal of the target's local scale with this object's own
            // signs kept; e.g. target (2, 0.5, 1) and own (-1, 1, 1) give (-0.5, 2, 1).
            Vector3 nLocalScale = new Vector3(1 / target.localScale.x, 1 / target.localScale.y, 1 / target.localScale.z);
            nLocalScale.Scale(sign);
            transform.localScale = nLocalScale;
        }
    }
}
