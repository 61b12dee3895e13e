/*
 * Runs the inflate step: each Press adds pressure, Update leaks it away and maps it to duck states
 * 0 to 8 or the resting state 9. A state change is broadcast through GameAction, applies the
 * matching DuckAnimState or redresses the duck, stops the fart at 8 or 9, and shows the poo
 * animation when the duck settles to 9 with no press since it last entered state 6.
 * StartInflateStep and EndInflateStep switch the step on and off, InflateStep waits until pressure
 * exceeds 0.95, and Checker refuses selfie, fish slap and bunny hint unless the step runs with the
 * duck at rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InflateController : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between accepted presses; Update counts timer down and Press rejects taps
    /// while it is positive.
    /// </summary>
    public float tapCoolDown = 0.5f;
    public float inflateSpeed = 0.15f;
    public float uninflateSpeed = 0.1f;
    float timer;
    public List<DuckAnimState> states;
    /// <summary>
    /// Both start at the resting state 9, so the first Update at zero pressure sees no change.
    /// </summary>
    int prevState = 9;
    public int currState = 9;
    /// <summary>
    /// Rises by inflateSpeed per accepted press up to 1.35 and falls by uninflateSpeed per second,
    /// never below 0.
    /// </summary>
    public float pressure;
    public GameObject farter;
    public GameObject pooAnim;
    bool poo;
    public AudioClip pooSound;
    public AudioClip quakeSound;
    public AudioClip fartSound;
    private bool running;
    public Image btnShare;
    public Vector3 duckPos;
    private bool inflating;

    void Start()
    {
        GameAction.AddChecker(Checker);
    }

    bool Checker(GameAction.Type type, List<object> parameters = null)
    {
        if(type == GameAction.Type.selfie)
        {
            return AllowSelfie();
        }

        if (type == GameAction.Type.fishSlap)
        {
            return AllowFishSlap();
        }

        if (type == GameAction.Type.showBunnyHint)
        {
            return AllowBunnyHint();
        }

        return true;
    }

    bool AllowSelfie()
    {
        return running && currState == 9;
    }

    bool AllowFishSlap()
    {
        return running && currState == 9;
    }

    bool AllowBunnyHint()
    {
        return running && currState == 9;
    }

    /// <summary>
    /// Outside the step the timer, pressure and state stay frozen at their last values.
    /// </summary>
    void Update()
    {
        if (!inflating)
        {
            return;
        }

        timer -= Time.deltaTime;

        if (pressure > 0)
        {
            pressure -= uninflateSpeed * Time.deltaTime;
            if (pressure < 0)
            {
                pressure = 0;
            }
        }

        // Bands are mostly 0.125 wide: 0.5 lies in (0.425, 0.55] and gives state 4, anything above
        // 0.95 gives 8, and exactly 0 gives 9.
        if (pressure > 0.95f)
        {
            currState = 8;
        }
        else if (pressure > 0.8f)
        {
            currState = 7;
        }
        else if (pressure > 0.675f)
        {
            currState = 6;
        }
        else if (pressure > 0.55f)
        {
            currState = 5;
        }
        else if (pressure > 0.425f)
        {
            currState = 4;
        }
        else if (pressure > 0.3f)
        {
            currState = 3;
        }
        else if (pressure > 0.175f)
        {
            currState = 2;
        }
        else if (pressure > 0.05f)
        {
            currState = 1;
        }
        else if (pressure > 0f)
        {
            currState = 0;
        }
        else
        {
            currState = 9;
        }

        // Everything below runs only on a change of state, not every frame.
        if (currState != prevState)
        {
            GameAction.TriggerAction(GameAction.Type.inflateState, currState);
            if (currState == 6)
            {
                poo = true;
            }
            // states is indexed by state number, so it needs entries for states 0 to 8.
            if (currState < 9)
            {
                Duck.Instance().ApplyState(states[currState]);
            }
            else
            {
                Duck.Instance().DressUp();
            }
            prevState = currState;
            if (currState == 8 || currState == 9)
            {
                AudioPlayer.Instance().Stop(fartSound);
                farter.SetActive(false);
                CancelInvoke("FartSound");
            }

            if (currState == 9 && poo)
            {
                pooAnim.SetActive(true);
                DefferedExecution.Instance().Execute(() => 
                {
                    AudioPlayer.Instance().Play(pooSound);
                }, 0.2f);
            }

            // The share button is half transparent while the duck is inflated and fully opaque at
            // rest.
            if (currState != 9)
            {
                btnShare.color = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
            }
            else
            {
                btnShare.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Checked on each press so GameAction checkers can veto pumping.
    /// </summary>
    GameAction pumpAction = new GameAction(GameAction.Type.pump);

    /// <summary>
    /// An accepted tap stops the current fart and reschedules FartSound 0.25 seconds out, so taps
    /// keep delaying it. With inflateSpeed 0.15, a tap at 0 gives 0.15 and a tap at 0.9 gives 1.05.
    /// </summary>
    public void Press()
    {
        if (!pumpAction.Allowed())
            return;

        if (!inflating)
            return;

            if (timer > 0)
            {
                return;
            }
            AudioPlayer.Instance().Stop(fartSound);
            farter.SetActive(false);
            CancelInvoke("FartSound");
            Invoke("FartSound", 0.25f);
            AudioPlayer.Instance().Play(quakeSound, false, true);
            timer = tapCoolDown;
            if (pressure <= 0)
            {
                pressure = 1f * inflateSpeed;
            }
            else
            {
                pressure += inflateSpeed;
            }
            if (pressure > 1.35f)
            {
                pressure = 1.35f;
            }
            // A press cancels any pending poo until the duck next enters state 6.
            poo = false;
    }

    void FartSound()
    {
        farter.SetActive(true);
        AudioPlayer.Instance().Play(fartSound, false, true);
    }


    /// <summary>
    /// prevState is not reset, so a run that ended above rest produces a state 9 change on the
    /// first Update of the next run.
    /// </summary>
    public void StartInflateStep()
    {
        timer = 0f;
        pressure = 0;
        inflating = true;
        running = true;
        Duck.Instance().DressUp();
        Duck.Instance().SetPos(duckPos);
        GameController.Instance().ShowTapButton();
    }

    /// <summary>
    /// After this Checker refuses selfie, fish slap and bunny hint until the next StartInflateStep.
    /// </summary>
    public void EndInflateStep()
    {
        running = false;
        inflating = false;
        GameAction.TriggerAction(GameAction.Type.duckInflated);
    }


    /// <summary>
    /// Finishes on the first frame pressure exceeds 0.95, the state 8 threshold; it does not end
    /// the step itself.
    /// </summary>
    public IEnumerator InflateStep()
    {
        while(pressure <= 0.95f)
        {
            yield return null;
        }
    }
}
