/*
 * Gives each listed hand animator a random playback speed from 0.9 to 1.1, which staggers their
 * animations, then activates them all at Start; Hide sends every animator the Hide trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hands : MonoBehaviour
{
    public List<Animator> hands;

	void Start ()
    {
		for (int i = 0; i < hands.Count; i++)
        {
            hands[i].gameObject.SetActive(false);
            hands[i].speed = UnityEngine.Random.Range(0.9f, 1.1f);
        }

        ActivateHands();
    }
	
    void ActivateHands()
    {
        for (int i = 0; i < hands.Count; i++)
        {
            hands[i].gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        for (int i = 0; i < hands.Count; i++)
        {
            hands[i].SetTrigger("Hide");
        }
    }
}
