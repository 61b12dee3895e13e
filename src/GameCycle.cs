/*
 * Runs the list of steps set up in the editor, over and over, in a coroutine started on Start. For
 * each enabled step it invokes onStepStart, waits for the step's coroutine to finish, invokes
 * onStepEnd and waits one frame. Remove only flags a step, and the loop deletes it when it next
 * reaches that index. GameCycleStep finds a method by name on a GameObject through SetUpDelegate
 * and caches it.
 */
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class GameCycle : MonoSingleton<GameCycle>
{
	public List<CycleStep> steps;

	int currStep;

	void Start()
	{
		StartCoroutine(Cycle());
	}

	[System.Serializable()]
	public class CycleStep
	{
		public string name; // simple description of the step for external edit
		[HideInInspector]
		public bool toRemove;
		public UnityEvent onStepStart; // called when the step starts
		public GameCycleStep step; // actual action
		public UnityEvent onStepEnd; // called when the step finished
		public bool enabled = true;
	}

	public IEnumerator Cycle()
	{
		while (true)
		{
			yield return null;

			currStep = 0;

			// steps.Count is read again on every pass, so removals inside the loop are seen.
			while (currStep < steps.Count)
			{
				if (steps [currStep].toRemove)
				{
					steps.RemoveAt(currStep);
					// The decrement cancels the increment below, so the step that shifted into
					// this index is checked next.
					currStep--;
				}
				else if (steps [currStep].enabled)
				{
					if (steps [currStep].onStepStart != null)
						steps [currStep].onStepStart.Invoke();

					if (steps [currStep].step != null)
						yield return steps [currStep].step.Execute();

					if (steps [currStep].onStepEnd != null)
						steps [currStep].onStepEnd.Invoke();

					yield return null;
				}
				
				currStep++;
			}
		}
	}

	public int GetCurrentStep()
	{
		return currStep;
	}

	/// <summary>
	/// Out-of-range indices are ignored; a flagged step stays in the list until the loop reaches
	/// it.
	/// </summary>
	public void Remove(int n)
	{
		if (n < 0 || n >= steps.Count)
			return;
		
		steps [n].toRemove = true;
	}
}

[System.Serializable()]
public class GameCycleStep
{
	[SerializeField]
	GameObject go;
	[SerializeField]
	string methodName;
	[SerializeField]
	string methodOwnerName;

	MethodInfo mi;
	object mo;

	/// <summary>
	/// Resolves the method on its first run and tries again on every run until that works; the
	/// method found must return an IEnumerator for the cast to hold.
	/// </summary>
	public IEnumerator Execute()
	{
		if (go == null || methodName == string.Empty)
			yield break;
	
		if (mi == null || mo == null)
		{
			if (!Init())
				yield break;
		}

		yield return (IEnumerator)mi.Invoke(mo, null);
	}

	bool Init()
	{
		go.SetUpDelegate(methodName, methodOwnerName, ref mi, ref mo);

		if (mi == null || mo == null)
			return false;

		return true;
	}


}
