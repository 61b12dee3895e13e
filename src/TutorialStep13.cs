/*
 * Step that shows the fish and a hand, waits for an itemUndressed action, then hides both; its
 * listener is added at step start and removed at step end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep13 : TutorialStep
{
    public GameObject hand;
    public Fish fish;
    bool waiting = false;

    void Start()
    {
        if (skip)
            return;

        // Start hides the hand only when the step will run.
        hand.SetActive(false);
    }

    protected override void _OnStepStart()
    {
        GameAction.AddListener(OnActionHappens);
    }

    protected override IEnumerator _Step()
    {
        fish.Show();

        hand.SetActive(true);
        waiting = true;
        while (waiting)
            yield return null;

        fish.Hide(false);
        hand.SetActive(false);
    }

    protected override void _OnStepEnd()
    {
        GameAction.RemoveListener(OnActionHappens);
    }

    void OnActionHappens(GameAction.Type actionType, List<object> parameters)
    {
        if (actionType == GameAction.Type.itemUndressed)
        {
            waiting = false;
        }
    }
}
