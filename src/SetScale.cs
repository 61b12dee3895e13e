/*
 * Sets a uniform local scale; Set(2) gives (2, 2, 2).
 */
using UnityEngine;

public class SetScale : MonoBehaviour 
{
	public void Set(float s)
	{
		transform.localScale = s * Vector3.one;
	}
}
