/*
 * Shows a locked window for a journal combination, where a video unlocks a thimble game for its
 * dress. Show stores the combination and resets the scene through Init, and ShowAd's success
 * callback reveals the thimbles. TryThimble rolls a persisted, table-driven chance and then runs
 * either OpenLockCoroutine, which unlocks, previews the dress and opens the combination, or Sleep,
 * which resets after a pause. Both coroutines set block, so Show and Close ignore calls while they
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class OpenDressForever : MonoBehaviour
{
    public Image imgGorilla;
    public Sprite gorillaSleep;
    public Sprite gorillaPlay;
    public Sprite gorillaPlay2;

    public Sprite closedWindow;
    public Sprite openWindow;

    public GameObject btnTry;
    public Image key;
    public Image imgLock;
    public Image chain;
    public Image window;
    public Image popup;

    public ImageAnimator dress;

    public List<GameObject> thimbles;

    private JournalCombination currComb;
    private bool showing = false;
    private bool block;

    public List<float> tableOne;
    public List<Vector2> tableTwo;

    /// <summary>
    /// Start-up anchored positions of the moving images, which Init writes back after
    /// OpenLockCoroutine has dropped the lock and the gorilla.
    /// </summary>
    private Vector2 gorillaPos;
    private Vector2 lockPos;
    private Vector2 keyPos;

    /// <summary>
    /// The positions must be cached before the first Init, because Init restores these values.
    /// </summary>
    void Start()
    {
        gorillaPos = imgGorilla.rectTransform.anchoredPosition;
        lockPos = imgLock.rectTransform.anchoredPosition;
        keyPos = key.rectTransform.anchoredPosition;
        Init();
    }

    void Init()
    {
        imgGorilla.rectTransform.anchoredPosition = gorillaPos;
        imgLock.rectTransform.anchoredPosition = lockPos;
        key.rectTransform.anchoredPosition = keyPos;

        imgGorilla.sprite = gorillaSleep;
        window.sprite = closedWindow;
        btnTry.SetActive(true);
        for (int i = 0; i < thimbles.Count; i++)
        {
            thimbles[i].SetActive(false);
        }

        key.gameObject.SetActive(false);
        imgLock.gameObject.SetActive(true);
        chain.gameObject.SetActive(true);
        popup.gameObject.SetActive(false);

    }

    void Update()
    {

    }

    public void Show(JournalCombination comb)
    {
        if (block)
        {
            Debug.Log("Block");
            return;
        }
        // A second Show while open is ignored, so currComb is not swapped in the middle of a game.
        if (showing)
        {
            Debug.Log("Already showing");
            return;
        }
        showing = true;
        currComb = comb;
        Init();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        if (block)
        {
            Debug.Log("Block");
            return;
        }
        gameObject.SetActive(false);
        showing = false;
    }

    public void ShowAd()
    {
        AdsController.Instance().ShowAd(AdsProvider.AdType.unskipablevideo,
           ShowThimbles);
    }

    /// <summary>
    /// A false result leaves the scene unchanged, with the try button still visible.
    /// </summary>
    private void ShowThimbles(bool b)
    {
        if (!b)
        {
            return;
        }
        Debug.Log("Try to open");
        imgGorilla.sprite = gorillaPlay;
        btnTry.SetActive(false);
        for (int i = 0; i < thimbles.Count; i++)
        {
            thimbles[i].SetActive(true);
        }
    }


    /// <summary>
    /// The tapped thimble does not affect the result, which depends only on the persisted try count
    /// and the tables.
    /// </summary>
    public void TryThimble(int th)
    {
        //check if it is a key or not
        imgGorilla.sprite = gorillaPlay2;
        for (int i = 0; i < thimbles.Count; i++)
        {
            thimbles[i].SetActive(false);
        }

        // prob is a percentage compared with Random.Range(0, 100), and it stays 33.3 when no table
        // entry applies.
        float prob = 33.3f;
        bool success = false;
        // The counter uses the same PlayerPrefs key as Pig.IsGuessed, so tries in either game
        // advance one shared count.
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
            // Past tableOne, t counts the extra tries. The loop stops at the first tableTwo entry,
            // from index 1, whose x exceeds t, and stepping back picks the last entry with x <= t.
            // For x values 0, 5 and 10 with t = 7, the loop stops at i = 2, so tableTwo[1].y is
            // used. An empty tableTwo gives i = 0, and the default stays.
            int t = n - tableOne.Count;
            int i = 1;
            for (; i < tableTwo.Count && t >= tableTwo[i].x; i++)
                ;
            Debug.Log("t = " + t + " i = " + i);
            i--;
            if (i < tableTwo.Count)
            {
                prob = tableTwo[i].y;
            }
        }
        success = Random.Range(0f, 100f) < prob;
        Debug.Log("Try " + n + " " + prob + " " + success);
        n++;
        if (success)
        {
            key.gameObject.SetActive(true);
            // After a win the counter is capped at tableOne.Count, so the next try starts tableTwo
            // again at t = 0, while failures keep raising it.
            if (n > tableOne.Count)
            {
                n = tableOne.Count;
            }
            StartCoroutine(OpenLockCoroutine());
        }
        else
        {
            StartCoroutine(Sleep());
        }
        PlayerPrefs.SetInt("thimbleTryNum", n);
    }


    /// <summary>
    /// Each move eases with SmoothDamp until it is within 0.1 of its target, measured in x and y
    /// only. The lock drops 10 units and then the gorilla drops 10 units, and the combination is
    /// opened only after both moves finish.
    /// </summary>
    IEnumerator OpenLockCoroutine()
    {
        block = true;
        yield return null;
        Vector3 targetPos = imgLock.transform.position;
        Vector3 v = Vector3.zero;
        float dist = Vector2.Distance(key.transform.position, imgLock.transform.position);
        while (dist > 0.1f)
        {
            key.transform.position = Vector3.SmoothDamp(key.transform.position, targetPos, ref v, 0.5f);
            yield return null;
            dist = Vector2.Distance(key.transform.position, imgLock.transform.position);
        }
        key.gameObject.SetActive(false);
        chain.gameObject.SetActive(false);
        targetPos = imgLock.transform.position + 10 * Vector3.down;
        dist = Vector2.Distance(imgLock.transform.position, targetPos);
        v = Vector3.zero;
        while (dist > 0.1f)
        {
            imgLock.transform.position = Vector3.SmoothDamp(imgLock.transform.position, targetPos, ref v, 0.5f);
            yield return null;
            dist = Vector2.Distance(imgLock.transform.position, targetPos);
        }
        ApplyDress();
        popup.gameObject.SetActive(true);
        window.sprite = openWindow;

        targetPos = imgGorilla.transform.position + 10 * Vector3.down;
        dist = Vector2.Distance(imgGorilla.transform.position, targetPos);
        v = Vector3.zero;
        while (dist > 0.1f)
        {
            imgGorilla.transform.position = Vector3.SmoothDamp(imgGorilla.transform.position, targetPos, ref v, 0.5f);
            yield return null;
            dist = Vector2.Distance(imgGorilla.transform.position, targetPos);
        }

        currComb.Open();

        block = false;
    }

    /// <summary>
    /// A null dress leaves the preview untouched. Otherwise the frames are cleared and refilled
    /// from the dress's SpriteAnimator or, failing that, from its Skin sprite.
    /// </summary>
    private void ApplyDress()
    {
        Dress d = currComb.GetDress();
        if (d == null)
        {
            return;
        }
        SpriteAnimator anim = d.GetComponent<SpriteAnimator>();
        dress.sprites.Clear();
        if (anim != null)
        {
            for (int i = 0; i < anim.sprites.Count; i++)
            {
                dress.sprites.Add(anim.sprites[i]);
            }
            dress.SetSprite(0);
            return;
        }
        Skin skin = d as Skin;
        if (skin != null)
        {
            dress.sprites.Add(skin.skin);
            dress.SetSprite(0);
            return;
        }
    }

    /// <summary>
    /// Holds the block for one frame plus 0.8 seconds, then Init returns the scene to the sleeping
    /// gorilla and the try button.
    /// </summary>
    IEnumerator Sleep()
    {
        block = true;
        yield return null;
        yield return new WaitForSeconds(0.8f);
        Init();
        block = false;
    }
}
