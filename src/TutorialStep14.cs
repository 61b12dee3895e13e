/*
 * Step that shows the fish and a hand until a showThink or hideThink action, then waits for one
 * more such action. Next it shows the popup with a sound and, half a second later, the close
 * button. Finsh or another think action ends that wait. The step then spawns plus100, hides the
 * popup, reveals the share button and adds 100 money.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep14 : TutorialStep
{
    public GameObject hand;
    public Fish fish;
    public GameObject btnShare;
    public Animator popup;
    public GameObject close;
    public GameObject plus100;

    bool waiting = false;

    void Start()
    {
        if (skip)
            return;

        hand.SetActive(false);
        btnShare.SetActive(false);
        close.SetActive(false);
    }

    protected override void _OnStepStart()
    {
        GameAction.AddListener(OnActionHappens);
    }

    protected override IEnumerator _Step()
    {
        fish.Show();

        hand.SetActive(true);
        waiting = true;
        while (waiting)
            yield return null;

        fish.Hide(false);
        hand.SetActive(false);

        waiting = true;
        while (waiting)
            yield return null;

        popup.SetTrigger("Show");
        AudioPlayer.Instance().Play(Sounds.Instance().tutoralPassed);
        // Set before the delay, so an action or Finsh during the delay already ends the next wait.
        waiting = true;
        yield return new WaitForSeconds(0.5f);
        close.SetActive(true);
        while (waiting)
            yield return null;

        Instantiate(plus100, Vector3.zero, Quaternion.identity);
        popup.SetTrigger("Hide");
        btnShare.SetActive(true);
        close.SetActive(false);

        // The UI receives the new total: a balance of 5 becomes 105.
        CMoney.Add(100);
        UI.Instance().SetMoney(CMoney.GetMoney(), true);

        yield return new WaitForSeconds(0.5f);
    }

    protected override void _OnStepEnd()
    {
        GameAction.RemoveListener(OnActionHappens);
    }

    void OnActionHappens(GameAction.Type actionType, List<object> parameters)
    {
        if (actionType == GameAction.Type.showThink)
        {
            waiting = false;
        }
        if (actionType == GameAction.Type.hideThink)
        {
            waiting = false;
        }
    }

    /// <summary>
    /// Plays the click sound and ends whichever wait is current.
    /// </summary>
    public void Finsh()
    {
        AudioPlayer.Instance().Play(Sounds.Instance().clickSound, false, true);
        waiting = false;
    }
}
