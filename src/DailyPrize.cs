/*
 * Runs a daily egg-cracking reward. A coroutine polls the clock and, once per calendar day, sets
 * the persisted "DailyPrizeActive" flag and plays the offering hand. Show opens the egg in a
 * popup, and each Tap followed by Up completes one press cycle. The twelfth completed tap breaks
 * the egg, pays 50 money and clears the flag, while Hide backs out without paying and offers the
 * prize again. Because the flag lives in PlayerPrefs, an unclaimed prize survives restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyPrize : MonoBehaviour
{
    public SpriteAnimator egg;
    public List<Sprite> normalEgg;
    public List<Sprite> brokenEgg;
    public Sprite pressedEgg;

    public Animator spoon;
    public Animator offerHand;
    public Animator insidelight;
    public Sprite idleSpoon;
    public Sprite beatSpoon;

    public AudioClip hitSFX;
    public AudioClip finishSFX;

    Coroutine hideCoroutine;

    private void Start()
	{
        egg.gameObject.SetActive(false);
        StartCoroutine(CheckNewDay());
        // Offers again at startup when a prize was earned earlier and not yet claimed.
        if (PlayerPrefs.GetInt("DailyPrizeActive", 0) == 1)
        {
            Offer();
        }
    }

    IEnumerator CheckNewDay()
    {
        // The first check comes 5 seconds after start, and later checks come every 60 seconds.
        yield return new WaitForSeconds(5);
        while (true)
        {
            string lastDay = PlayerPrefs.GetString("lastDay", string.Empty);
            if (IsNewDay(lastDay) && GameAction.Allowed(GameAction.Type.getDailyPrize))
            {
                Debug.LogError("New day!!!");
                // IsNewDay reads this string back through DateTime.TryParse.
                lastDay = System.DateTime.Now.ToString();
                PlayerPrefs.SetString("lastDay", lastDay);
                // Offers only when no prize is pending, so several days without claiming do not
                // stack prizes.
                if (PlayerPrefs.GetInt("DailyPrizeActive", 0) == 0)
                {
                    PlayerPrefs.SetInt("DailyPrizeActive", 1);
                    Offer();
                }
            }
            yield return new WaitForSeconds(60);
        }
    }

    bool IsNewDay(string lastTime)
    {
        System.DateTime parsedTime;
        // An empty or unreadable stored value counts as a new day, so the first run offers a
        // prize.
        if (!System.DateTime.TryParse(lastTime, out parsedTime))
            return true;

        System.DateTime sysTime = System.DateTime.Now;

        int prevYear = parsedTime.Year;
        int prevMonth = parsedTime.Month;
        int prevDay = parsedTime.Day;

        int currYear = sysTime.Year;
        int currMonth = sysTime.Month;
        int currDay = sysTime.Day;

        // Fields are compared one at a time, and the method returns true as soon as a current
        // value is larger; e.g. stored 5 March against now 6 March passes at the day check.
        if (currYear > prevYear)
            return true;
        if (currMonth > prevMonth)
            return true;
        if (currDay > prevDay)
            return true;

        return false;
    }

    public void Offer()
    {
        ResetTriggers(offerHand);
        offerHand.SetTrigger("Show");
    }

    public void Show()
    {
        if (!GameAction.Allowed(GameAction.Type.dailyPrize))
            return;
        // Stops a pending HideCoroutine so it cannot deactivate the egg that was just reopened.
        if (hideCoroutine != null)
            StopCoroutine(hideCoroutine);
        egg.gameObject.SetActive(true);
        Debug.Log("Switch on");
        Popup.Instance().SetCallbacks();
        Popup.Instance().ShowAnimated(egg.gameObject);
        canTap = true;
        // Reset on each opening; TapCoroutine counts it down to decide when the egg breaks.
        health = 10;
        egg.sprites.Clear();
        egg.sprites.AddRange(normalEgg);
        egg.SetSprite(0);
        ResetTriggers(offerHand);
        offerHand.SetTrigger("Hide");
        ResetTriggers(spoon);
        spoon.SetTrigger("Show");
	}

    int health = 10;
    bool canTap = true;

    // Update is called once per frame
    void Update()
    {

    }

    public void Tap()
    {
        if (!canTap)
            return;
        StartCoroutine(TapCoroutine());
    }

    /// <summary>
    /// Set during a press and cleared by Up when the press is released.
    /// </summary>
    bool waiting = false;
    public void Up()
    {
        waiting = false;
    }

    IEnumerator TapCoroutine()
    {
        // Blocks further taps until this press cycle finishes.
        canTap = false;
        AudioPlayer.Instance().Play(hitSFX);
        ResetTriggers(spoon);
        spoon.SetTrigger("Beat");
        egg.sprites.Clear();
        egg.sprites.Add(pressedEgg);
        egg.SetSprite(0);
        waiting = true;
        yield return new WaitForSeconds(0.05f);
        //wait until released
        while (waiting) yield return null;
        egg.sprites.Clear();
        egg.sprites.AddRange(normalEgg);
        egg.SetSprite(0);
        ResetTriggers(spoon);
        spoon.SetTrigger("Idle");
        yield return new WaitForSeconds(0.05f);
        // The post-decrement compares the old value: with health at 10, taps one to eleven see 10
        // down to 0, and the twelfth sees -1 and breaks the egg.
        if (health-- < 0)
        {
            egg.sprites.Clear();
            egg.sprites.AddRange(brokenEgg);
            egg.SetSprite(0);
            ResetTriggers(spoon);
            spoon.SetTrigger("Hide");
            ResetTriggers(insidelight);
            insidelight.SetTrigger("On");
            // Clearing the flag lets CheckNewDay offer a prize again on a later day.
            PlayerPrefs.SetInt("DailyPrizeActive", 0);
            GameController.Instance().AddMoney(50);
            AudioPlayer.Instance().Play(finishSFX);
            yield return new WaitForSeconds(1);
            Popup.Instance().HideAnimated();
            yield return new WaitForSeconds(1);
            egg.gameObject.SetActive(false);
            Debug.Log("Switch off");
        }
        else
        {
            canTap = true;
        }
    }

    public void Hide()
    {
        // Shows the offering hand again so the unclaimed prize stays reachable.
        Offer();
        ResetTriggers(spoon);
        spoon.SetTrigger("Hide");
        hideCoroutine = StartCoroutine(HideCoroutine());
    }

    IEnumerator HideCoroutine()
    {
        Popup.Instance().HideAnimated();
        yield return new WaitForSeconds(0.5f);
        egg.gameObject.SetActive(false);
        Debug.Log("Switch off");
    }

    /// <summary>
    /// Clears every pending trigger so that only the trigger set right after this call is queued.
    /// </summary>
    void ResetTriggers(Animator anim)
    {
        for (int i = 0; i < anim.parameterCount; i++)
        {
            if (anim.parameters[i].type.ToString() == "Trigger")
                anim.ResetTrigger(anim.parameters[i].name);
        }
    }
}
