/*
 * Tutorial step that hides the money GUI and places an animated copy at the GUI's position plus
 * shift. On start the copy appears with a sound. After AnimEnd the real GUI is shown, and the copy
 * is hidden a frame later.
 */
using UnityEngine;
using System.Collections;

public class TutorialStep5 : TutorialStep 
{
    public GameObject moneyGUIAnim;
    public GameObject moneyGUI;
    public Vector3 shift;
    bool work = true;

    void Start()
    {
        if (skip) return;

        float ratio = (float)Screen.width / (float)Screen.height;
        // The scale grows in a straight line with the aspect: 1.05 at 9:16 (0.5625) and 1.39 at
        // 3:4 (0.75), since 0.75 - 0.5625 = 0.1875.
        float scale = 1.05f + (ratio - 9f / 16f) * (1.39f - 1.05f) / 0.1875f;
        moneyGUIAnim.transform.localScale = new Vector3(scale, scale, scale);
        moneyGUI.SetActive(false);
        moneyGUIAnim.transform.position = moneyGUI.transform.position + shift;
        moneyGUIAnim.SetActive(false);
    }
    protected override void _OnStepStart()
    {
        moneyGUIAnim.SetActive(true);
        AudioPlayer.Instance().Play(Sounds.Instance().moneyGUIComes);
    }
    protected override IEnumerator _Step()
    {
        while (work)
        {
            yield return null;
        }

        moneyGUI.SetActive(true);
        yield return null;
        moneyGUIAnim.SetActive(false);
    }

    protected override void _OnStepEnd()
    {
        skip = true;
    }

    public void AnimEnd()
    {
        work = false;
    }
}
