/*
 * Offers a rewarded video ad from time to time. After a delay, if an unskippable video is ready,
 * it picks a reward, shows that reward's sprite, moves the banner in and moves it out again 11
 * seconds later. The next delay is a random 60 to 180 seconds. ShowAd restarts the cycle, hides
 * the banner and plays the ad, and VideoFinished grants the reward chosen when the banner was
 * shown.
 */
using UnityEngine;
using System.Collections;

public class Reklama : MonoBehaviour {
    public Animator animControl;
    enum Revenue { plus15, x2 }
    private Revenue revenue;

    public static Reklama inst;
    private bool adRequested;

    public  SpriteRenderer  revenueSR;
    public  Sprite          plus15;
    public  Sprite          x2;
    public  BoostedPump     pump;
    public  Transform       recPos;
    public  GameObject      plus15Anim, x2Anim;

    private float delay = 20;

	// Use this for initialization
    void Awake()
    {
        inst = this;
    }

	void Start () {
        StartCoroutine("MoveReklama");
	}
    IEnumerator MoveReklama()
    {
        while (true)
        {
            // The first offer comes after 20 seconds, and adRequested is cleared every cycle so
            // the next banner can request an ad again.
            yield return new WaitForSeconds(delay);
            adRequested = false;
            if (AdsController.Instance().IsAdReady(AdsProvider.AdType.unskipablevideo))
            {
                // 90% 15 h, 10% x2
                if (Random.Range(0.0f, 100.0f) < 90.0f)
                {
                    revenue         = Revenue.plus15;
                    revenueSR.sprite = plus15;
                }
                else
                {
                    revenue         = Revenue.x2;
                    revenueSR.sprite = x2;
                }
                animControl.SetTrigger("move");
                yield return new WaitForSeconds(11);
                animControl.SetTrigger("move2");
            }

            delay = Random.Range(60f, 180f);
        }
    }
    public void StopStart()
    {
        delay = Random.Range(60f, 180f);
        // Restarting by name begins a fresh wait with the new delay and drops any banner timing
        // still in progress.
        StopCoroutine("MoveReklama");
        StartCoroutine("MoveReklama");

        animControl.SetTrigger("move2");
    }
    public void ShowAd()
    {
        // Goes through inst, and adRequested blocks repeated taps until the next cycle clears it.
        if (inst.adRequested == false)
        {
            inst.adRequested = true;
            inst.StopStart();
            AdsController.Instance().ShowAd(AdsProvider.AdType.unskipablevideo, VideoFinished);
        }
    }
    void VideoFinished(bool b)
    {
        // An unfinished or failed video grants nothing.
        if (!b)
        {
            return;
        }
        GameController.Instance().Clouds(new Vector3(recPos.position.x, recPos.position.y, 0));
        if (revenue == Revenue.plus15)
        {
            Instantiate(plus15Anim, new Vector2(recPos.position.x, recPos.position.y), Quaternion.identity);
            GameController.Instance().AddMoney(15);
        }
        else
        {
            Instantiate(x2Anim, new Vector2(recPos.position.x, recPos.position.y), Quaternion.identity);
            pump.Activate();
        }
    }
}
