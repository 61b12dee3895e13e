/*
 * Loops for as long as it runs. It waits 5 to 14 seconds, then until an unskippable video ad is
 * ready, then fires the move trigger and after ten seconds move2. Hide restarts that loop at once.
 * ShowVideo plays the ad and activates the boosted pump only on a true result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Buff : MonoBehaviour
{
	public Animator animator;
	public Transform buffPos;
	public BoostedPump pump;

	// Use this for initialization
	void Start()
	{
		gameObject.transform.position = buffPos.position;
		StartCoroutine("Show");
	}

	IEnumerator Show()
	{
		while (true)
		{
			int t = Random.Range(5, 15);
			Debug.LogWarning("Wait for " + t + " seconds");
			yield return new WaitForSeconds(t);
			Debug.LogWarning("Wait for unity");
			while (!AdsController.Instance().IsAdReady(AdsProvider.AdType.unskipablevideo))
				yield return null;

			Debug.LogWarning("Showing...");
			animator.SetTrigger("move");
			yield return new WaitForSeconds(10.0f);
			
			animator.SetTrigger("move2");
		}
	}

	public void Hide()
	{
		Debug.Log("Hide");
		StopCoroutine("Show");
		StartCoroutine("Show");
		
		animator.SetTrigger("move2");
	}

	public void ShowVideo()
	{
		AdsController.Instance().ShowAd(AdsProvider.AdType.unskipablevideo, BuffOn);
	}

	/// <summary>
	/// A watched video turns the buff on: the boosted pump, as Reklama's reward does.
	/// </summary>
	void BuffOn(bool b)
	{
		if (!b)
			return;
		pump.Activate();
	}
}
