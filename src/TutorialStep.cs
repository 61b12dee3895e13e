/*
 * Base for the steps NewTutorial runs. OnStepStart registers this step's action checker and calls
 * _OnStepStart. Step starts Runner on the Corouter instance and waits while it runs. OnStepEnd
 * removes the checker and calls _OnStepEnd. Subclasses supply _Step, and Break can stop it early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep : MonoBehaviour
{
    public bool skip;
    public List<GameAction.Type> allowedActions;
    Coroutine routine;
    bool running = false;
    bool skipOnStepEnd;

    public void OnStepStart()
    {
        skipOnStepEnd = false;
        GameAction.AddChecker(IsActionAllowed);

        _OnStepStart();
    }

    protected virtual void _OnStepStart() { }

    public IEnumerator Step()
    {
        // StartCoroutine runs Runner up to its first yield at once, so running is already true
        // when the loop below first checks it.
        routine = Corouter.Instance().StartCoroutine(Runner());
        while (running)
            yield return null;
    }

    IEnumerator Runner()
    {
        running = true;
        yield return _Step();
        running = false;
    }

    protected virtual IEnumerator _Step()
    {
        yield return null;
    }

    public void OnStepEnd()
    {
        if (skipOnStepEnd)
            return;

        GameAction.RemoveChecker(IsActionAllowed);

        _OnStepEnd();
    }

    protected virtual void _OnStepEnd()
    {
    }

    /// <summary>
    /// With skipOnStepEnd set, the checker is removed here and the later OnStepEnd does nothing;
    /// otherwise OnStepEnd runs as usual. Runner is stopped before it can clear running, so running
    /// is cleared here, which ends Step's loop.
    /// </summary>
    public void Break(bool skipOnStepEnd = false)
    {
        if (!running)
            return;

        if (skipOnStepEnd)
            GameAction.RemoveChecker(IsActionAllowed);

        this.skipOnStepEnd = skipOnStepEnd;

        Corouter.Instance().StopCoroutine(routine);
        running = false;
    }

    public bool IsRunning()
    {
        return running;
    }

    bool IsActionAllowed(GameAction.Type actionType, List<object> parameters)
    {
        // A null or empty list allows every action.
        if (allowedActions == null)
            return true;

        if (allowedActions.Count == 0)
            return true;

        // Otherwise the action must pass both GameAction.Allowed and this list; a refusal calls
        // Bearm.Instance().Do() except for fishSlap, giraffe and getDailyPrize.
        if (!(GameAction.Allowed(actionType, parameters) && allowedActions.Contains(actionType)))
        {
            Debug.Log($"Bearm for {actionType}");

            if (actionType != GameAction.Type.fishSlap && actionType != GameAction.Type.giraffe && actionType != GameAction.Type.getDailyPrize)
                Bearm.Instance().Do();
            return false;
        }

        return true;
    }
}
