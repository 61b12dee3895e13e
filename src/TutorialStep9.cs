/*
 * Tutorial that repeats the come-in, inflate, boom and egg phases until an eggCollected action
 * arrives, then plays one last come-in with walkType 2. Before each phase it sets the first two
 * entries of the base step's allowedActions; dragFood and dragStart follow them and stay
 * unchanged. The eggCollected listener is added in _OnStepStart and removed in _OnStepEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class TutorialStep9 : TutorialStep
{
    public InflateController inflate;
    public BoomController boom;
    public EggsController eggs;

    public Fish fish;

    public EggChaser chaser;

    public ComeInController controller;

    /// <summary>
    /// Set by the eggCollected listener but only checked at the top of each round, so the round in
    /// progress runs to its end.
    /// </summary>
    bool eggBoomed = false;

    void Start()
    {
        if (skip) return;

        chaser.gameObject.SetActive(false);

        // Two slots that _Step overwrites for each phase.
        allowedActions.Add(GameAction.Type.none);
        allowedActions.Add(GameAction.Type.none);
        allowedActions.Add(GameAction.Type.dragFood);
        allowedActions.Add(GameAction.Type.dragStart);
    }

    protected override void _OnStepStart()
    {
        GameAction.AddListener(GameAction.Type.eggCollected, EggBoomed);
    }

    protected override IEnumerator _Step()
    {
        while (!eggBoomed)
        {
            allowedActions[0] = GameAction.Type.none;
            allowedActions[1] = GameAction.Type.none;
            controller.StartComeInStep();
            controller.walkType = 1;
            yield return controller.ComeInStep();
            controller.EndComeInStep();

            allowedActions[0] = GameAction.Type.pump;
            allowedActions[1] = GameAction.Type.fishSlap;
            inflate.StartInflateStep();
            yield return inflate.InflateStep();
            inflate.EndInflateStep();

            allowedActions[0] = GameAction.Type.boom;
            allowedActions[1] = GameAction.Type.none;
            boom.StartBoomStep();
            yield return boom.BoomStep();
            boom.EndBoomStep();

            allowedActions[0] = GameAction.Type.createEgg;
            allowedActions[1] = GameAction.Type.none;
            fish.Show();
            chaser.gameObject.SetActive(true);
            // createNow is reset at the start of every egg phase.
            eggs.createNow = 0;
            eggs.StartEggStep();
            yield return eggs.EggsStep();
            eggs.EndEggStep();
            chaser.gameObject.SetActive(false);
            fish.Hide(false);
        }
        allowedActions[0] = GameAction.Type.none;
        allowedActions[1] = GameAction.Type.none;
        controller.StartComeInStep();
        controller.walkType = 2;
        yield return controller.ComeInStep();
        controller.EndComeInStep();
        controller.walkType = -1;
    }

    protected override void _OnStepEnd()
    {
        GameAction.RemoveListener(GameAction.Type.eggCollected, EggBoomed);
    }
    void EggBoomed(List<object> prms)
    {
        eggBoomed = true;
    }
}
