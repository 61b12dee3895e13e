/*
 * Disable finds the mouth under the first mouth slot and turns it off; Enable turns that same
 * mouth back on if one was found.
 */
using UnityEngine;

public class DisableMouth : MonoBehaviour
{
	Mouth mouth;

	public void Disable()
	{
		var slots = Duck.Instance().slots;
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i].type != Slot.Type.mouth)
				continue;
			
			mouth = slots[i].GetComponentInChildren<Mouth>();
			break;
		}

		if (mouth != null)
		{
			mouth.enabled = false;
		}
	}

	public void Enable()
	{
		if (mouth != null)
		{
			mouth.enabled = true;
		}
	}
}
