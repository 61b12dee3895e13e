/*
 * Closing step: after half a second it shows the shared Popup with sprites and a sound, shows
 * close half a second later and waits for Finsh. It then spawns plus100, hides the popup,
 * activates the showInTheEnd objects, hides close and adds 100 money.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep15 : TutorialStep
{
    public List<GameObject> showInTheEnd;
    public GameObject close;
    public GameObject plus100;
    public List<Sprite> sprites;

    bool waiting = false;

	void Start ()
    {
        if (skip)
            return;

        // Start hides these objects only when the step will run; they reappear after the popup
        // closes.
        for (int i = 0; i < showInTheEnd.Count; i++)
            showInTheEnd[i].SetActive(false);

        close.SetActive(false);
    }

    protected override void _OnStepStart()
    {
    }

    protected override IEnumerator _Step()
    {
        yield return new WaitForSeconds(0.5f);

        // The popup's first callback is Finsh, so the popup itself can end the wait below.
        Popup.Instance().SetCallbacks(() => {
            Finsh();
        }, null);

        Popup.Instance().ShowAnimated(sprites);
        AudioPlayer.Instance().Play(Sounds.Instance().tutoralPassed);
        waiting = true;

        yield return new WaitForSeconds(0.5f);
        close.SetActive(true);

        while (waiting)
            yield return null;

        Instantiate(plus100, Vector3.zero, Quaternion.identity);
        Popup.Instance().HideAnimated();
        for (int i = 0; i < showInTheEnd.Count; i++)
            showInTheEnd[i].SetActive(true);
        close.SetActive(false);

        CMoney.Add(100);
        UI.Instance().SetMoney(CMoney.GetMoney(), true);

        yield return new WaitForSeconds(0.5f);
    }

    protected override void _OnStepEnd()
    {
    }

    public void Finsh()
    {
        AudioPlayer.Instance().Play(Sounds.Instance().clickSound, false, true);
        waiting = false;
    }
}
