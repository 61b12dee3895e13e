/*
 * Tutorial step for inflating. It shows the fish, and half a second later the hand hint; it then
 * runs the inflate controller's step to its end and finally hides the tap button, the hand and the
 * fish.
 */
using UnityEngine;
using System.Collections;

public class TutorialStep6 : TutorialStep {
    public Fish fish;
    public GameObject hand;
    public InflateController controller;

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
        // The fish appears one frame after the step starts.
        yield return null;
        fish.Show();
        yield return new WaitForSeconds(0.5f);
        hand.SetActive(true);
        controller.StartInflateStep();
        yield return controller.InflateStep();
        controller.EndInflateStep();
        GameController.Instance().HideTapButton();
        hand.gameObject.SetActive(false);
        fish.Hide(false);
    }

    protected override void _OnStepEnd()
    {
        skip = true;
    }
}
