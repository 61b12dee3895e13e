/*
 * Step that waits one second, shows duckPeepOut with a sound, holds until Stop is called, hides it
 * again and waits half a second. Finishing sets skip, so a later Cycle passes over it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep1 : TutorialStep
{
    public GameObject duckPeepOut;

    bool work = true;

	void Start ()
    {
        if (skip)
            return;

        // Start hides the peep-out only when the step isn't already running.
        if (!IsRunning())
        {
            duckPeepOut.SetActive(false);
        }
    }

    protected override void _OnStepStart()
    {
    }

    protected override IEnumerator _Step()
    {
        yield return new WaitForSeconds(1.0f);

        duckPeepOut.SetActive(true);
        AudioPlayer.Instance().Play(Sounds.Instance().duckShow, false, true);
        while (work)
            yield return null;

        duckPeepOut.SetActive(false);

        yield return new WaitForSeconds(0.5f);
    }

    protected override void _OnStepEnd()
    {
        skip = true;
    }

    public void Stop()
    {
        work = false;
    }
}
