/*
 * Step that shows the journal button, a hand and the fish, and runs the inflater until an
 * openJournal or closeJournal action arrives. It then hides the hand and fish and waits for one
 * more such action. The listener is active from step start to step end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep12 : TutorialStep
{
    public GameObject hand;
    public GameObject hand2;
    public Fish fish;
    bool waiting = false;
    public InflateController inflater;
    public GameObject btnJournal;

	void Start ()
    {
        if (skip)
            return;

        hand.SetActive(false);
        btnJournal.SetActive(false);
	}

    protected override void _OnStepStart()
    {
        GameAction.AddListener(OnActionHappens);
    }

    protected override IEnumerator _Step()
    {
        btnJournal.SetActive(true);
        hand.SetActive(true);

        fish.Show();
        inflater.StartInflateStep();
        // Either journal action ends the current wait, so opening and then closing the journal
        // passes both waits.
        waiting = true;
        while (waiting)
            yield return null;
        inflater.EndInflateStep();

        hand.SetActive(false);
        fish.Hide(false);

        waiting = true;
        while (waiting)
            yield return null;
    }

    protected override void _OnStepEnd()
    {
        GameAction.RemoveListener(OnActionHappens);
    }

    void OnActionHappens(GameAction.Type actionType, List<object> parameters)
    {
        if (actionType == GameAction.Type.openJournal)
        {
            waiting = false;
        }
        if (actionType == GameAction.Type.closeJournal)
        {
            waiting = false;
        }
        // hand2 is only ever hidden here.
        if (actionType == GameAction.Type.openDressForever)
        {
            hand2.SetActive(false);
        }
    }
}
