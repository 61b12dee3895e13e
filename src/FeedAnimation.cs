/*
 * Moves this object in a straight line from startPos to targtPos at a constant speed.
 * StartAnimation only snaps it back to the start. StartMotion lets Update step it forward each
 * frame, and once the remaining gap fits in one frame's step it lands on the target and stops.
 */
using UnityEngine;

public class FeedAnimation : MonoBehaviour
{
    public Transform startPos;
    public Transform targtPos;

    bool moving = false;
    float speed;

    float time = 0.65f;

    void Start ()
    {
        float distance = (targtPos.position - startPos.position).magnitude;
        // Speed is set once so the whole trip takes 0.65 s: points 1.3 units apart give 2 units
        // per second.
        speed = distance / time;
	}
	

	void Update ()
    {
        if (!moving)
            return;

        Vector3 targetPos = this.targtPos.position;
        Vector3 dif = targetPos - transform.position;

        float currentDistance = dif.magnitude;
        float ds = speed * Time.deltaTime;

        if (currentDistance <= ds)
        {
            transform.position = targtPos.position;
            moving = false;
        }
        else
        {
            dif.Normalize();
            transform.position += ds * dif;
        }
    }

    public void StartAnimation()
    {
        transform.position = startPos.position;
        moving = false;
    }

    public void StartMotion()
    {
        moving = true;
    }

    public void StopMotion()
    {
    }
}
