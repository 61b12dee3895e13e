/*
 * Moves content by mouse drag and, once released, by an outside force such as Scrollrect's or by a
 * coasting velocity that decays; mouse callbacks need a collider.
 */
using UnityEngine;



public class ScrollrectContent : MonoBehaviour
{
	protected Vector3 deltaPos;
	protected bool dragging = false;

	private Vector3 prevPos;

	public Vector3 velocity;

	public Vector3 force;

	public bool vertical = true;
	public bool horizontal = true;

	public Vector2 pivot;
	public float height;
	public float width;

	void Start()
	{


	}

	void Update()
	{
		if (dragging)
		{
			return;
		}

		if (force.magnitude > 0)
		{
			transform.Translate(force * Time.deltaTime);
			velocity = force;
		}
		else
		{
			transform.Translate(velocity * Time.deltaTime);
			// Removes (k+1)/(k+20) of the velocity each frame: 5% when nearly still, about 37% at
			// speed 20.
			float k = velocity.magnitude/2;
			velocity -= (k + 1) / (k + 20) * velocity;
		}
	}

	public virtual void OnMouseDown()
	{
		velocity = Vector3.zero;
		prevPos = transform.position;
		// Keeps the cursor's offset so the object does not snap its centre to the cursor.
		deltaPos = Camera.main.WorldToScreenPoint(transform.position) - Input.mousePosition;
		dragging = true;
	}

	public virtual void OnMouseDrag()
	{
		if (!dragging)
		{
			return;
		}

		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition + deltaPos);

		if (!vertical)
		{
			p.y = transform.position.y;
		}
		if (!horizontal)
		{
			p.x = transform.position.x;
		}

		transform.position = p;

		// Averages half the old velocity with this frame's movement, smoothing the release speed.
		velocity = 0.5f * velocity + 0.5f * (transform.position - prevPos) / Time.deltaTime;
		prevPos = transform.position;
	}

	public virtual void OnMouseUp()
	{
		if (!dragging)
		{
			return;
		}
		dragging = false;
	}


	public Bounds GetBounds()
	{
		return new Bounds(new Vector3(pivot.x , pivot.y, 0),
			new Vector3(width/2, height/2, 0));
	}


}
