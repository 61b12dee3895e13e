/*
 * Step that brings in the combination box and the shop button, then waits for the shop to open.
 * _Step shows the tap button and the box tween with sounds, and waits until Stop or a showMenu
 * action clears waiting. It then swaps in the real box and slides the shop button along curve.
 * Finally it shows the fish and hand and runs the inflater until the same two sources clear
 * waiting again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep10 : TutorialStep
{
    public GameObject combinationBox;
    public GameObject combinationBoxTween;
    public GameObject btnShop;
    public AnimationCurve curve;
    public Fish fish;
    public GameObject hand;
    public GameObject line;
    public InflateController inflater;

    float t;
    Vector3 pos;
    float scale = 2f;

    bool waiting = true;

	void Start ()
    {
        if (skip)
            return;

        combinationBox.SetActive(false);
        combinationBoxTween.SetActive(false);
        // The button's resting position is read before the button is hidden and serves as the base
        // for its animation.
        pos = btnShop.transform.position;
        btnShop.SetActive(false);
        hand.SetActive(false);
        line.SetActive(false);
    }

    protected override void _OnStepStart()
    {
        GameAction.AddListener(GameAction.Type.showMenu, ShopOpened);
    }

    protected override IEnumerator _Step()
    {
        GameController.Instance().ShowTapButton();

        combinationBoxTween.SetActive(true);
       
        AudioPlayer.Instance().Play(Sounds.Instance().combnationBoxComes1);
        AudioPlayer.Instance().Play(Sounds.Instance().combnationBoxComes2);
        while (waiting)
            yield return null;

        combinationBox.SetActive(true);
        combinationBoxTween.SetActive(false);

        yield return AnimateBtn();
        fish.Show();
        yield return new WaitForSeconds(0.5f);
        hand.SetActive(true);
        // Both actions join the list used by the base checker; if that list was empty, every
        // action was allowed before, and from now on only listed ones are.
        allowedActions.Add(GameAction.Type.showMenu);
        allowedActions.Add(GameAction.Type.fishSlap);
        inflater.StartInflateStep();
        waiting = true;
        while (waiting)
            yield return null;
        inflater.EndInflateStep();

        fish.Hide();
        hand.SetActive(false);
        line.SetActive(false);
    }

    IEnumerator AnimateBtn()
    {
        yield return null;

        btnShop.SetActive(true);
        AudioPlayer.Instance().Play(Sounds.Instance().shopButtonComes);
        // With scale 2, t goes from 0 to 1 in about 0.5 s, raising the button by curve(t); t is a
        // field and is never reset.
        while (t < 1)
        {
            float L = curve.Evaluate(t);

            Vector3 pos = this.pos;
            pos.y += L;

            btnShop.transform.position = pos;

            t += scale * Time.deltaTime;
            yield return null;
        }

        // The button ends exactly at pos, whatever the curve's last value.
        btnShop.transform.position = pos;
    }

    protected override void _OnStepEnd()
    {
        GameAction.RemoveListener(GameAction.Type.showMenu, ShopOpened);
    }

    public void Stop()
    {
        waiting = false;
    }

    private void ShopOpened(List<object> prms)
    {
        waiting = false;
    }
}
