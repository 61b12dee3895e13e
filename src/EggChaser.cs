/*
 * Attaches this object to the first Egg found and turns it toward a point on the x axis. Start
 * stores the distance to point as len. Update parks the object at (10, 0, 0) and searches every
 * frame until an egg exists, then calls SetPos every frame.
 */
using UnityEngine;

public class EggChaser : MonoBehaviour
{
    Transform target;
    float len;
    public Transform point;
    public GameObject hand;

	void Start ()
    {
        Vector3 dif = transform.position - point.position;
        len = dif.magnitude;
        hand.SetActive(false);
	}
	

	void Update ()
    {
		if (target == null)
        {
            transform.position = new Vector3(10, 0f, 0f);

            Egg egg = FindObjectOfType<Egg>();
            if (egg != null)
            {
                target = egg.transform;
                hand.SetActive(true);
                SetPos();
            }
            else
                return;
        }

        SetPos();
	}

    void SetPos()
    {
        float a = Mathf.Abs(target.position.y);
        // len acts as the hypotenuse: with len 5 and target y 3, the look point is at x 4.
        float x = Mathf.Sqrt(len * len - a * a);

        transform.position = target.position;

        Vector3 forward = new Vector3(x, 0f, 0f);
        Vector3 dir = forward - transform.position;
        transform.rotation = Quaternion.FromToRotation(Vector3.right, dir);
    }
}
