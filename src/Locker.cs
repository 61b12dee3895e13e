/*
 * While locked is set, pins the world position, rotation and world scale to the values captured on
 * the frame locking began, restoring them each Update in the editor and in play mode. Unsetting
 * locked releases the object, and setting it again captures fresh values.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Locker : MonoBehaviour {

	public bool locked;
	private Vector3 position;
	private Quaternion rotation;
	private Vector3 scale;
	private bool _locked;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!_locked)
		{
			if(locked)
			{
				position = transform.position;
				rotation = transform.rotation;
				scale = transform.lossyScale;
				_locked = true;
			}
		}
		else
		{
			if(!locked)
			{
				_locked = false;
			}
			else
			{
				Vector3 lossyScale = transform.lossyScale;
				Vector3 correction = new Vector3(1f, 1f, 1f);
				// Scales localScale by the captured world scale over the current one: a captured x
				// of 2 against a current 4 gives 0.5, which halves localScale.x.
				correction.x = scale.x / lossyScale.x;
				correction.y = scale.y / lossyScale.y;
				correction.z = scale.z / lossyScale.z;
				Vector3 tmpScale = transform.localScale;
				tmpScale.x *= correction.x;
				tmpScale.y *= correction.y;
				tmpScale.z *= correction.z;
				transform.localScale = tmpScale;
				transform.position = position;
				transform.rotation = rotation;
			}
		}
	}
}
