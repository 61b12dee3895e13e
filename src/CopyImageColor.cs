/*
 * Each frame copies src's color onto dst, so dst follows every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyImageColor : MonoBehaviour
{
	public Image src, dst;

	void Update()
	{
		dst.color = src.color;
	}
}
