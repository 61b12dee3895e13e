using UnityEngine;
using System.Collections;

public class TutorialStep8 : TutorialStep {
    public GameObject duck;
    public Vector3 duckPos;
    public GameObject ducksTween;
    /// <summary>
    /// Set by _Step, so the step lasts until the tween's AnimEnd.
    /// </summary>
    bool waiting;

	void Start () {
        if (skip) return;

        ducksTween.SetActive(false);
	}

    protected override void _OnStepStart()
    {
        // Hides the real duck and moves it into place; AnimEnd shows it again when the tween
        // finishes.
        duck.SetActive(false);
        duck.transform.position = duckPos;
    }
    protected override IEnumerator _Step()
    {
        // Waits for the tween's AnimEnd, which shows the duck again.
        waiting = true;
        ducksTween.SetActive(true);
        while (waiting)
        {
            yield return null;
        }
    }

    protected override void _OnStepEnd()
    {

    }

    public void AnimEnd()
    {
        waiting = false;
        ducksTween.SetActive(false);
        duck.SetActive(true);
    }
}
