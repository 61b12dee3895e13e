/*
 * Tutorial step that hides the tap button at load. On start it shows this object at pos with a
 * sound and waits for AnimEnd; then it shows the tap button and hides itself a frame later.
 */
using UnityEngine;
using System.Collections;

public class TutorialStep4 : TutorialStep
{
    public Vector3 pos;
    bool work = true;

    void Start()
    {
        if (skip) return;

        GameController.Instance().HideTapButton();
        transform.position = pos;
        this.gameObject.SetActive(false);
    }
	
	protected override void _OnStepStart()
    {
        this.gameObject.SetActive(true);
        AudioPlayer.Instance().Play(Sounds.Instance().tapComes);
    }
    protected override IEnumerator _Step()
    {
        while (work)
        {
            yield return null;
        }

        GameController.Instance().ShowTapButton();
        yield return null;
        this.gameObject.SetActive(false);
    }

    protected override void _OnStepEnd()
    {
        skip = true;
    }

    public void AnimEnd()
    {
        // Called when the animation ends; this stops the wait loop in _Step.
        work = false;
    }
}
