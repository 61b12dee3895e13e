/*
 * Runs a list of TutorialStep components one after another, unless the saved stepsTutor value is
 * above 4. Awake destroys the step objects of a finished tutorial. Start either resets the save
 * and starts Cycle, or just dresses and places the duck. Block is a coroutine that waits until
 * Cycle has finished, or not at all when the tutorial is skipped. It then records completion,
 * shows the ads and horse button and destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewTutorial : MonoBehaviour
{
    public GameObject horsebutton;
	public GameObject ads;
    public GameCycle gameCycle;
    public List<TutorialStep> steps;

    public int current;

    bool tutorial = false;
    int currStepNum = 0;
    TutorialStep currStep;

    bool waiting = true;

    private void Awake()
    {
        horsebutton.SetActive(false);
		ads.SetActive(false);

        int stepsTutor = PlayerPrefs.GetInt("stepsTutor", 0);
        if (stepsTutor > 4)
        {
            for (int i = 0; i < steps.Count; i++)
            {
                if (steps[i] != null)
                    Destroy(steps[i].gameObject);
            }
        }
    }

	void Start ()
    {
        int stepsTutor = PlayerPrefs.GetInt("stepsTutor", 0);
        if (stepsTutor <= 4)
        {
            // DeleteAll clears every saved key, not only tutorial progress, before money is set to
            // 1.
            PlayerPrefs.DeleteAll();
            CMoney.SetMoney(1);
            UI.Instance().SetMoney(1);
            PlayerPrefs.Save();

            StartCoroutine(Cycle());
            GameAction.TriggerAction(GameAction.Type.tutorialStarted);
            tutorial = true;
        }
        else
        {
            Duck.Instance().DressUp();
            Duck.Instance().SetPos(new Vector3(0, -2.0625f, 0));

            waiting = false;
            tutorial = false;
        }
    }

    System.Collections.IEnumerator Cycle()
    {
        // Waiting one frame lets the other objects' Start methods, which hide step objects, run
        // before the first step begins.
        yield return null;

        currStepNum = 0;
        while (currStepNum < steps.Count)
        {
            current = currStepNum;
            currStep = steps[currStepNum];

            // Null entries and steps marked skip are passed over without firing tutorialStep.
            if (currStep == null)
            {
                currStepNum++;
                continue;
            }


            if (currStep.skip)
            {
                currStepNum++;
                continue;
            }

            currStep.OnStepStart();

            yield return currStep.Step();

            currStep.OnStepEnd();

            yield return null;

            // The event carries the index of the step that just finished.
            GameAction.TriggerAction(GameAction.Type.tutorialStep, currStepNum);

            currStepNum++;
        }

        waiting = false;
    }

    public int GetCurrentStep()
    {
        return currStepNum;
    }

    public void OnStart()
    {
    }

    public System.Collections.IEnumerator Block()
    {
        // Cycle clears waiting after the last step, and Start clears it at once when the tutorial
        // is skipped, so this loop ends in both cases.
        while (waiting)
            yield return null;

        PlayerPrefs.SetInt("stepsTutor", 5);
        PlayerPrefs.Save();

        if (tutorial)
            GameAction.TriggerAction(GameAction.Type.tutorialPassed);

        gameCycle.Remove(0);
		ads.SetActive(true);
        horsebutton.SetActive(true);
        Destroy(gameObject);
    }

    public void OnEnd()
    {
    }
}
