/*
 * Step that parks the duck at x -6 in Start. The step then moves it to x 0 and runs the come-in
 * controller's coroutine with walkType 0. Ending the step ends the controller's step and sets
 * skip, so a later pass omits it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep2 : TutorialStep
{
    public Transform duck;
    public ComeInController controller;

	void Start ()
    {
        if (skip)
            return;

        Vector3 pos = duck.position;
        pos.x = -6;
        duck.position = pos;
    }

    protected override void _OnStepStart()
    {
        controller.walkType = 0;
        controller.StartComeInStep();
    }

    protected override IEnumerator _Step()
    {
        Vector3 pos = duck.position;
        pos.x = 0;
        duck.position = pos;

        yield return controller.ComeInStep();
    }

    protected override void _OnStepEnd()
    {
        controller.EndComeInStep();
        skip = true;
    }
}
