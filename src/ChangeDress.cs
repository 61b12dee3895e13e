/*
 * Puts the configured dress on the duck singleton when Change is called.
 */
using UnityEngine;

public class ChangeDress : MonoBehaviour
{
	public Dress dress;

	public void Change()
	{
		Duck.Instance().DressUp(dress, true);
	}

}
