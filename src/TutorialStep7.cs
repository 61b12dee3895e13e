/*
 * Tutorial step for the boom: it shows the fish, runs the boom controller's step, then hides the
 * hand and the fish.
 */
using UnityEngine;
using System.Collections;
using System;

public class TutorialStep7 : TutorialStep
{
    public Fish fish;
    public GameObject hand;
    public BoomController controller;

    void Start()
    {
        if (skip) return;

        hand.SetActive(false);
    }

    protected override void _OnStepStart()
    {
    }
    protected override IEnumerator _Step()
    {
        yield return null;
        fish.Show();
        // The hand comes half a second later through a deferred call rather than a wait, so the
        // boom step starts at once. The skip check drops the call if the step has already ended.
        DefferedExecution.Instance().Execute(() => { if (!skip) hand.SetActive(true); }, 0.5f);
        controller.StartBoomStep();
        yield return controller.BoomStep();
        controller.EndBoomStep();
        hand.gameObject.SetActive(false);
        fish.Hide(false);
    }

    protected override void _OnStepEnd()
    {
        skip = true;
    }
}
