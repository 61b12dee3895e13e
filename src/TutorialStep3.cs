/*
 * Step where the duck quacks and poos, then the duck king and hands appear with the exclamations
 * sound until the continue button calls Continue. The sound then stops, the hands get their Hide
 * trigger, and 0.1 s later the king and hands are deactivated. Ending hides the button and sets
 * skip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep3 : TutorialStep
{
    public Hands hands;
    public GameObject duckKing;
    public GameObject btnContinue;

    bool waiting;

	void Start ()
    {
        if (skip)
            return;

        duckKing.SetActive(false);
        hands.gameObject.SetActive(false);
        btnContinue.SetActive(false);
    }

    protected override void _OnStepStart()
    {
        btnContinue.SetActive(true);
        // Set with the button shown, so a press before the wait below is kept.
        waiting = true;
    }

    protected override IEnumerator _Step()
    {
        Duck.Instance().Quak();
        yield return new WaitForSeconds(0.5f);
        Duck.Instance().Poo();
        yield return new WaitForSeconds(1.05f);
        duckKing.SetActive(true);
        hands.gameObject.SetActive(true);

        AudioPlayer.Instance().Play(Sounds.Instance().exclamations, true, true);
        yield return new WaitForSeconds(0.5f);
        while (waiting)
            yield return null;
        AudioPlayer.Instance().Stop(Sounds.Instance().exclamations);
        hands.Hide();

        yield return new WaitForSeconds(0.1f);
        duckKing.SetActive(false);
        hands.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);
    }

    protected override void _OnStepEnd()
    {
        btnContinue.SetActive(false);
        // skip makes a later Cycle pass over this step.
        skip = true;
    }

    public void Continue()
    {
        waiting = false;
    }
}
