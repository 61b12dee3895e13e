/*
 * Lets a scene event start the next discount through the Discounts singleton.
 */
using UnityEngine;

public class GetNextDiscount : MonoBehaviour
{
	public void GetDiscount()
	{
		Discounts.Instance().OpenNextDiscount();
	}
}
