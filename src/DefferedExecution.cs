/*
 * Runs an action after a delay on this singleton's coroutines; negative delays become zero and a
 * null action is skipped.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DefferedExecution : MonoSingleton<DefferedExecution>
{
	public void Execute(System.Action action, float delay)
	{
		if (delay < 0)
			delay = 0;
		StartCoroutine(ExecuteCoroutine(action, delay));
	}

	IEnumerator ExecuteCoroutine(System.Action action, float delay)
	{
		yield return new UnityEngine.WaitForSeconds(delay);
		if (action != null)
			action();
	}
}
