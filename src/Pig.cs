/*
 * Runs a cupboard-unlocking cups game for a journal combination. Show either opens an already
 * opened cupboard, or it restores or derives a lock count from food prices, places one to three
 * locks and puts the pig to sleep. Wakeup plays a video, and on success ShowKeyAndMix hides a key
 * under a cup and mixes the cups, after which SelectCup rolls a persisted chance. A hit moves a
 * key into currLock and saves one lock fewer, then either sleeps again or unlocks the cupboard for
 * WearOn. A miss pays coins and sleeps again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Pig : MonoSingleton<Pig>
{
    public Animator pig;
    public SpriteRenderer pigSR;
    public Animator mixingcups;
    public List<Cup> cups;
    public GameObject key;
    public GameObject key2;

    public Lock lock1;
    public Lock lock2;
    public Lock lock3;

    /// <summary>
    /// The lock the next found key flies to. Sleep re-closes it, and MoveKeyToLock advances it to
    /// lock3 and then to lock2.
    /// </summary>
    private Lock currLock;

    public List<Transform> locksPositions;
    public Cupboard cupboard;
    public SpriteAnimator dress;

    public List<Sprite> duckShape;
    public MaskedSprite skin;
    public Sprite whiteSkin;

    public SpriteRenderer shine;
    public Vector3 keyShift;
    /// <summary>
    /// True only from ShowCups until the first SelectCup, so each round allows a single pick.
    /// </summary>
    private bool canSelectCup = false;
    /// <summary>
    /// Set from Wakeup until Sleep, an ad failure or the end of the unlock sequence. Show, Close
    /// and Wakeup return early while it is true.
    /// </summary>
    private bool waiting = false;

    public GameObject paperKey;
    public SpriteRenderer videoIcon;
    public Sprite enabledVideo;
    public Sprite disabledVideo;

    public GameObject btnWearOn;

    public List<float> tableOne;
    public List<Vector2> tableTwo;


    private JournalCombination currComb;

    public SpriteButton sb;

    public GameObject plus3Prefab;

    //Sounds
    public AudioClip gruntSound;
    public AudioClip snoreSound;
    public AudioClip cupboardComeSFX;
    public AudioClip unlockSFX;
    public AudioClip cupboardUnlockSFX;
    public AudioClip cupboardOpenSFX;
    public AudioClip cupboardCloseSFX;
    public AudioClip cupDownSFX;
    public AudioClip cupUpSFX;
    public AudioClip cupsMixSFX;
    public AudioClip winSFX;
    public AudioClip loseSFX;

    private bool showing;

    public GameObject noInternet;

    public SpriteRenderer btnClosePig;
    public RectTransform btnCloseJournal;

    /// <summary>
    /// The view starts hidden, and Show activates it.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
    }

    IEnumerator CheckAdsAvaliable()
    {
        while (true)
        {
            DoCheckAdsAvaliable();
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Ties the paper key and the video icon to ad readiness, so the paper key is active only while
    /// a video can play.
    /// </summary>
    private void DoCheckAdsAvaliable()
    {
        if (AdsController.Instance().IsAdReady(AdsProvider.AdType.unskipablevideo))
        {
            paperKey.SetActive(true);
            videoIcon.sprite = enabledVideo;
        }
        else
        {
            paperKey.SetActive(false);
            videoIcon.sprite = disabledVideo;
        }
    }

    public void AcceptNoIternet()
    {
        noInternet.SetActive(false);
    }

    public void Close()
    {
        if (waiting)
        {
            return;
        }
        AudioPlayer.Instance().Stop(snoreSound);
        gameObject.SetActive(false);

        showing = false;
    }

    /// <summary>
    /// Returns early while waiting or when there is no combination. An opened combination skips the
    /// game and opens the cupboard. Otherwise the lock count is read back, or derived the first
    /// time, and the locks are laid out before the pig sleeps.
    /// </summary>
    public void Show(JournalCombination comb, bool opened)
    {
        if (waiting)
        {
            return;
        }
        if (comb == null)
        {
            return;
        }

        showing = true;
        btnWearOn.SetActive(false);
        gameObject.SetActive(true);
        currComb = comb;

        Dress d = currComb.GetDress();
        ApplyDress(d);

        AudioPlayer.Instance().Play(Sounds.Instance().clickSound);

        if (opened)
        {
            StartCoroutine(OpenCupboard());
            return;
        }
        pig.gameObject.SetActive(true);

        //get lock index
        itemId = comb.Key();
        // A value of -1 means no count is stored yet for this combination's key. itemId is kept so
        // that MoveKeyToLock can save progress under the same key.
        numLocks = PlayerPrefs.GetInt(itemId + "LocksRemain", -1);
        if (numLocks < 0)
        {
            Triplet t = currComb.GetCombination();
            Food f1 = AllFoods.Instance().GetFood(t.i1);
            Food f2 = AllFoods.Instance().GetFood(t.i2);
            Food f3 = AllFoods.Instance().GetFood(t.i3);

            int price = f1.price + f2.price + f3.price;


            // The lock count follows the combined food price. For example, prices of 10, 10 and 10
            // sum to 30, which gives 2 locks; a total of 24 gives 1 lock, and 50 or more gives 3.
            if (price < 25)
            {
                numLocks = 1;
            }
            else if (price < 50)
            {
                numLocks = 2;
            }
            else
            {
                numLocks = 3;
            }
        }
        // A stored count of 0 is shown as one lock.
        if (numLocks == 0)
        {
            numLocks = 1;
        }


        DoCheckAdsAvaliable();
        lock1.gameObject.SetActive(false);
        lock2.gameObject.SetActive(false);
        lock3.gameObject.SetActive(false);
        // The locks are centred on five slots: slot 2 for one lock, slots 1 and 3 for two, and
        // slots 0, 2 and 4 for three. Because lock1 is opened first, then lock3, then lock2, three
        // locks are opened in slot order 0, 2, 4.
        if (numLocks == 1)
        {
            currLock = lock1;
            lock1.transform.position = locksPositions[2].position;
            lock1.gameObject.SetActive(true);
            lock1.Close();
        }
        else if (numLocks == 2)
        {
            currLock = lock1;
            lock1.transform.position = locksPositions[1].position;
            lock2.transform.position = locksPositions[3].position;
            lock1.gameObject.SetActive(true);
            lock2.gameObject.SetActive(true);
            lock1.Close();
            lock2.Close();
        }
        else if (numLocks == 3)
        {
            currLock = lock1;
            lock1.transform.position = locksPositions[0].position;
            lock3.transform.position = locksPositions[2].position;
            lock2.transform.position = locksPositions[4].position;
            lock1.gameObject.SetActive(true);
            lock2.gameObject.SetActive(true);
            lock3.gameObject.SetActive(true);
            lock1.Close();
            lock2.Close();
            lock3.Close();
        }

        AudioPlayer.Instance().Play(cupboardComeSFX);
        cupboard.Come();
        Sleep();
    }

    /// <summary>
    /// Shows an already unlocked cupboard by hiding every game object, and the wear button appears
    /// 0.5 seconds after the open trigger.
    /// </summary>
    IEnumerator OpenCupboard()
    {
        pig.gameObject.SetActive(false);
        for (int i = 0; i < cups.Count; i++)
        {
            cups[i].gameObject.SetActive(false);
        }
        key.SetActive(false);
        key2.SetActive(false);
        paperKey.SetActive(false);
        mixingcups.gameObject.SetActive(false);
        lock1.gameObject.SetActive(false);
        lock2.gameObject.SetActive(false);
        lock3.gameObject.SetActive(false);

        AudioPlayer.Instance().Play(cupboardOpenSFX);
        cupboard.Open();

        yield return new WaitForSeconds(0.5f);
        btnWearOn.SetActive(true);
    }

    /// <summary>
    /// The 0.6-second wait lets the close animation play before Close hides the whole view.
    /// </summary>
    IEnumerator CloseCupboard()
    {
        AudioPlayer.Instance().Play(cupboardCloseSFX);
        cupboard.Close();
        btnWearOn.SetActive(false);
        yield return new WaitForSeconds(0.6f);
        Close();
    }

    /// <summary>
    /// A null dress changes nothing. An animated dress shows its own frames over the white skin,
    /// and a skin dress shows the duck outline frames filled with that skin. Both cases set the
    /// skin scale to half.
    /// </summary>
    private void ApplyDress(Dress d)
    {
        if (d == null)
        {
            return;
        }
        SpriteAnimator anim = d.GetComponent<SpriteAnimator>();
        dress.sprites.Clear();
        if (anim != null)
        {
            skin.SetSkin(whiteSkin);
            skin.SetScale(0.5f * Vector2.one);
            for (int i = 0; i < anim.sprites.Count; i++)
            {
                dress.sprites.Add(anim.sprites[i]);
            }
            dress.SetSprite(0);
            return;
        }
        Skin dressSkin = d as Skin;
        if (dressSkin != null)
        {
            dress.sprites.AddRange(duckShape);
            dress.SetSprite(0);
            this.skin.SetSkin(dressSkin.skin);
            this.skin.SetScale(0.5f * Vector2.one);
            return;
        }
    }

    int numLocks = 1;

    /// <summary>
    /// Returns the scene to its idle state between tries. The current lock closes again, the
    /// snoring loops, the cups and keys are hidden, and waiting is cleared so Show, Close and
    /// Wakeup respond again. The pig's sorting order is 2511 here and 2509 while it stands.
    /// </summary>
    private void Sleep()
    {
        currLock.Close();

        AudioPlayer.Instance().Play(snoreSound, true, true);
        pig.SetTrigger("Sleep");
        pigSR.sortingOrder = 2511;
        for (int i = 0; i < cups.Count; i++)
        {
            cups[i].gameObject.SetActive(false);
        }
        key.SetActive(false);
        key2.SetActive(false);
        mixingcups.gameObject.SetActive(false);

        waiting = false;
        sb.enabled = true;
        DoCheckAdsAvaliable();
    }

    public void Wakeup()
    {
        if (waiting)
        {
            return;
        }

        // Without a ready video nothing starts, and the no-internet notice is shown instead.
        if (!AdsController.Instance().IsAdReady(AdsProvider.AdType.unskipablevideo))
        {
            noInternet.SetActive(true);
            return;
        }
        waiting = true;
        // waitingAdFinished makes the callback act only once per Wakeup, even if it is invoked
        // again.
        waitingAdFinished = true;
        AdsController.Instance().ShowAd(AdsProvider.AdType.unskipablevideo, delegate (bool b)
        {
            if (!waitingAdFinished)
            {
                return;
            }
            waitingAdFinished = false;
            // A false result clears waiting and refreshes the ad indicators, leaving the pig
            // asleep.
            if (!b)
            {
                waiting = false;
                DoCheckAdsAvaliable();
                return;
            }

            sb.enabled = false;

            pig.SetTrigger("Stand");
            pigSR.sortingOrder = 2509;

            StartCoroutine(ShowKeyAndMix());

        });


    }

    /// <summary>
    /// Shows the key at one random cup, which is closed while the rest stand. The shine is held for
    /// one second, then fades at 2 per second, which takes about 0.5 seconds. The mixing animation
    /// then plays for 2 seconds before ShowCups.
    /// </summary>
    IEnumerator ShowKeyAndMix()
    {
        canSelectCup = false;
        yield return null;
        AudioPlayer.Instance().Stop(snoreSound);
        AudioPlayer.Instance().Play(gruntSound);
        int cup = Random.Range(0, cups.Count);
        key.transform.position = cups[cup].transform.position + keyShift;
        for (int i = 0; i < cups.Count; i++)
        {
            cups[i].gameObject.SetActive(true);
            cups[i].Stand();
        }
        cups[cup].Close();
        key.SetActive(true);

        Color c = shine.color;
        c.a = 1;
        shine.color = c;
        yield return new WaitForSeconds(1f);

        AudioPlayer.Instance().Play(cupDownSFX);
        while (c.a > 0)
        {
            yield return null;
            c.a -= 2 * Time.deltaTime;
            if (c.a < 0)
            {
                c.a = 0;
            }
            shine.color = c;
        }

        key.SetActive(false);

        for (int i = 0; i < cups.Count; i++)
        {
            cups[i].gameObject.SetActive(false);
        }
        AudioPlayer.Instance().Play(cupsMixSFX, true, true);
        mixingcups.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        AudioPlayer.Instance().Stop(cupsMixSFX);

        ShowCups();
    }

    private void ShowCups()
    {
        canSelectCup = true;
        mixingcups.gameObject.SetActive(false);
        for (int i = 0; i < cups.Count; i++)
        {
            cups[i].gameObject.SetActive(true);
            cups[i].Stand();
        }
    }

    /// <summary>
    /// The result comes from IsGuessed, not from which cup was picked or where the key was shown. A
    /// hit sends the key from the picked cup to the current lock. A miss pays 3 coins, and the pig
    /// sleeps again in CupOpened.
    /// </summary>
    public void SelectCup(Cup cup)
    {
        if (!canSelectCup)
        {
            return;
        }
        canSelectCup = false;
        AudioPlayer.Instance().Play(cupUpSFX);
        cup.Open();
        keyFound = IsGuessed();
        if (keyFound)
        {
            StartCoroutine(ShowKey(cup.transform.position + keyShift));
            StartCoroutine(PlaySound(winSFX));
        }
        else
        {
            StartCoroutine(PlaySound(loseSFX));
            Instantiate(plus3Prefab, cup.transform.position, Quaternion.identity);
            GameController.Instance().AddMoney(3);
        }
    }

    /// <summary>
    /// Plays the clip 0.5 seconds after the call.
    /// </summary>
    IEnumerator PlaySound(AudioClip sfx)
    {
        yield return new WaitForSeconds(0.5f);
        AudioPlayer.Instance().Play(sfx);
    }

    /// <summary>
    /// Uses the same chance tables and PlayerPrefs counter as OpenDressForever.TryThimble: tableOne
    /// is indexed by the try count, and tableTwo covers the tries beyond it. After a win the count
    /// is capped at tableOne.Count, and both games share this counter.
    /// </summary>
    private bool IsGuessed()
    {
        //check if it is a key or not
        float prob = 33.3f;
        bool success = false;
        int n = PlayerPrefs.GetInt("thimbleTryNum", 0);
        if (n < 0)
        {
            n = 0;
        }
        if (n < tableOne.Count)
        {
            prob = tableOne[n];
        }
        else
        {
            int t = n - tableOne.Count;
            int i = 1;
            for (; i < tableTwo.Count && t >= tableTwo[i].x; i++)
                ;
            i--;
            if (i < tableTwo.Count)
            {
                prob = tableTwo[i].y;
            }
        }
        success = Random.Range(0f, 100f) < prob;
        n++;
        if (success)
        {
            key.gameObject.SetActive(true);
            if (n > tableOne.Count)
            {
                n = tableOne.Count;
            }
        }
        PlayerPrefs.SetInt("thimbleTryNum", n);
        return success;
    }

    /// <summary>
    /// Fades the shine in at 1 per second, taking about one second, waits 0.5 seconds, then runs
    /// MoveKeyToLock to its end.
    /// </summary>
    IEnumerator ShowKey(Vector3 pos)
    {
        key.SetActive(true);
        key.transform.position = pos;
        Color c = shine.color;
        c.a = 0;
        shine.color = c;
        while (c.a < 1)
        {
            yield return null;
            c.a += Time.deltaTime;
            if (c.a > 1)
            {
                c.a = 1f;
            }
            shine.color = c;
        }
        yield return new WaitForSeconds(0.5f);
        yield return MoveKeyToLock();
    }

    string itemId = string.Empty;

    /// <summary>
    /// key2 takes over from key and eases toward the current lock until it is within 0.15. The
    /// reduced lock count is saved before branching, so closing later resumes with fewer locks.
    /// With 2 or 1 locks left, the next lock becomes current and the pig sleeps again. With none
    /// left, the cupboard unlocks, the combination is opened and the wear button appears.
    /// </summary>
    IEnumerator MoveKeyToLock()
    {
        key.SetActive(false);
        key2.SetActive(true);
        key2.transform.position = key.transform.position;
        Vector3 targetPos = currLock.transform.position;
        Vector3 vel = Vector3.zero;
        float dist = (targetPos - key2.transform.position).magnitude;
        while (dist > 0.15f)
        {
            key2.transform.position = Vector3.SmoothDamp(key2.transform.position, targetPos, ref vel, 0.2f);
            dist = (targetPos - key2.transform.position).magnitude;
            yield return null;
        }
        key2.SetActive(false);
        AudioPlayer.Instance().Play(unlockSFX);
        currLock.Open();
        yield return new WaitForSeconds(1f);
        numLocks--;
        PlayerPrefs.SetInt(itemId + "LocksRemain", numLocks);

        if (numLocks == 2)
        {
            currLock = lock3;
            Sleep();
            yield break;
        }
        if (numLocks == 1)
        {
            currLock = lock2;
            Sleep();
            yield break;
        }
        AudioPlayer.Instance().Play(cupboardUnlockSFX);
        cupboard.Unlock();
        currComb.Open();
        yield return new WaitForSeconds(0.5f);
        pig.SetTrigger("Down");

        yield return new WaitForSeconds(0.5f);
        btnWearOn.SetActive(true);
        waiting = false;
    }

    /// <summary>
    /// Hides every cup and resets it to Stand. After a miss the pig sleeps again, while after a hit
    /// MoveKeyToLock decides what follows.
    /// </summary>
    public void CupOpened()
    {
        for (int i = 0; i < cups.Count; i++)
        {
            cups[i].Stand();
            cups[i].gameObject.SetActive(false);
        }
        if (!keyFound)
        {
            Sleep();
        }
    }

    bool waitingAdFinished = false;
    bool keyFound = false;

    /// <summary>
    /// Looks the dress up again from the combination's foods instead of using the previewed one,
    /// then closes the cupboard.
    /// </summary>
    public void WearOn()
    {
        Dress d = FoodCombinations.Instance().GetDress(currComb.GetCombination());
        Duck.Instance().DressUp(d, true);
        StartCoroutine(CloseCupboard());
    }

    public bool IsShowing()
    {
        return showing;
    }
}
