/*
 * Feeding step: after half a second it shows the fish and a hand, then waits for a
 * combinationCollected or combinationCleared action. It then shows hand2 and waits for another
 * such action. Half a second later it plays the happy animation on the duck's DuckAnimator, with
 * quakSound 0.2 s in, and ends when the animation's callback fires. While the step runs, AllowFeed
 * limits dragFood.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep11 : TutorialStep
{
    public GameObject hand;
    public GameObject hand2;
    public Fish fish;
    bool waiting = false;
    public DuckAnimation happy;
    DuckAnimator animator;
    public AudioClip quakSound;

	void Start ()
    {
        if (skip)
            return;

        animator = Duck.Instance().GetComponent<DuckAnimator>();
        hand.SetActive(false);
        hand2.SetActive(false);
	}

    protected override void _OnStepStart()
    {
        GameAction.AddListener(OnActionHappens);
        GameAction.AddChecker(GameAction.Type.dragFood, AllowFeed);
    }

    protected override IEnumerator _Step()
    {
        yield return new WaitForSeconds(0.5f);
        fish.Show();

        hand.SetActive(true);
        waiting = true;
        while (waiting)
            yield return null;

        fish.Hide(false);
        hand.SetActive(false);
        hand2.SetActive(true);

        waiting = true;
        while (waiting)
            yield return null;

        hand2.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        waiting = true;
		DefferedExecution.Instance().Execute(() => {
			AudioPlayer.Instance().Play(quakSound);
		}, 0.2f);
        // The callback clears waiting, so the step ends only when the animation reports back.
        animator.Play(happy, 1, (f) => { waiting = false; });
        while (waiting)
            yield return null;
    }

    protected override void _OnStepEnd()
    {
        GameAction.RemoveListener(OnActionHappens);
        GameAction.RemoveChecker(GameAction.Type.dragFood, AllowFeed);
    }

    void OnActionHappens(GameAction.Type actionType, List<object> parameters)
    {
        // Either action ends whichever wait is current, so the two waits end on two successive
        // such actions.
        if (actionType == GameAction.Type.combinationCollected)
        {
            waiting = false;
        }
        if (actionType == GameAction.Type.combinationCleared)
        {
            waiting = false;
        }
        if (actionType == GameAction.Type.combinationCollected)
        {
            // hideMenu is appended on every collected action, so the list may hold duplicates,
            // which Contains ignores.
            allowedActions.Add(GameAction.Type.hideMenu);
        }
        if (actionType == GameAction.Type.foodEaten)
        {
            hand.SetActive(false);
        }
    }

    bool AllowFeed(GameAction.Type type, List<object> list)
    {
        if (list == null)
            return true;

        if (list.Count == 0)
            return true;

        // Only a first parameter of 0 passes: 0 allows the drag and 2 blocks it; the cast expects
        // a boxed int.
        if ((int)list[0] != 0)
            return false;

        return true;
    }
}
