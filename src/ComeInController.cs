/*
 * Runs the duck's come-in step. StartComeInStep dresses the duck and blocks the tap button.
 * ComeInStep plays one walk animation and waits for it to finish. EndComeInStep triggers
 * duckCameIn and allows taps again.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class ComeInController : MonoSingleton<ComeInController>
{
	public List<DuckAnimState> states;
	public List<DuckAnimation> animations;

	public int walkType;

	public float frameTime = 0.07f;

	// Use this for initialization
	void Start()
	{
		for (int i = 0; i < animations.Count; i++)
			animations[i].mult = 1.2f;
	}

	// Update is called once per frame
	void Update()
	{
	}

	int counter = 1;

	public void StartComeInStep()
	{
		// Every tenth call frees unused assets; counter starts at 1, so calls 10, 20 and so on do
		// it.
		if ((counter++) % 10 == 0)
			Resources.UnloadUnusedAssets();

		Duck.Instance().DressUp();
		
		GameController.Instance().AllowTapButton(false);
	}

	public void EndComeInStep()
	{
		GameAction.TriggerAction(GameAction.Type.duckCameIn);

		GameController.Instance().AllowTapButton(true);
	}

	public IEnumerator ComeInStep()
	{
		int animNum = walkType;
		// A negative walkType picks a random animation, and values past the end are clamped to the
		// last one.
		if (animNum < 0 && animations.Count > 0)
			animNum = Random.Range(0, animations.Count);
		if (animNum >= animations.Count - 1)
			animNum = animations.Count - 1;
		if (animNum < 0)
		{
			Duck.Instance().DressUp();
			yield break;
		}

		bool waiting = true;

		var animator = Duck.Instance().gameObject.GetComponent<DuckAnimator>();
		animator.Play(animations[animNum], 1, (bool f) => { waiting = false; });

		while (waiting)
		{
			yield return null;
		}

		Duck.Instance().DressUp();
	}

	public void SetAnimationMultiplier(float m)
	{
		for (int i = 0; i < animations.Count; i++)
			animations[i].mult = m;
	}
}
