/*
 * Builds and animates the journal, with one row for each ordered triplet of the available foods,
 * so avaliableFoods cubed rows in all. Each row shows three food icons and the resulting dress.
 * Row states come from PlayerPrefs keys of the form "i.j.z" and "i.j.zForever", and the unlocked
 * ones are counted for the opened/total label. Start builds the rows through Create, which then
 * hides the journal. Show slides the journal in along the open curve and turns cam off; Hide
 * slides it up, turns cam back on and deactivates it. OpenCombination unlocks a row found by its
 * triplet and saves its key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class Journal : MonoSingleton<Journal>
{
    #region public fields
    public RectTransform scrollrect;
    public RectTransform content;
    public JournalCombination combinationType1;
    public JournalCombination combinationType2;
    public Food[] food;
    /// <summary>
    /// Scale given to every row: the inverse of the root transform's scale, times the screen aspect
    /// over 9:16; set in Start.
    /// </summary>
    Vector3 scale;
    public AnimationCurve openCurve;
    [SerializeField]
    float animLength;
    float timer;
    public AudioClip click;
    public Camera cam;
    public Pig pig;
    int totalCombinations;
    int openedCombinations;
    public Text lblOpenedCombinations;
    public RectTransform helperBG;
    public ImageAnimator foodIcon;
    public Text lblBacksToOpen;
    public bool closeAll;
    #endregion

    #region private fields
    List<JournalCombination> combinations = new List<JournalCombination>();
    /// <summary>
    /// Number of foods in use, taken from GameController in Start and replaced by Recreate.
    /// </summary>
    int avaliableFoods = 3;
    /// <summary>
    /// Real time that starts the 180 second banner interval; -1 until the first Show.
    /// </summary>
    float lastShowTime = -1f;
    #endregion

    [System.Serializable]
    public class HelperBGData
    {
        public string name;
        public int foodNumber;
        public int backsToOpen;
        public List<Sprite> sprites;
    }

    public List<HelperBGData> data;

    #region methods

    IEnumerator Start()
    {
        avaliableFoods = GameController.Instance().avaliableFoods;
        // Climbs to the root transform so the rows can cancel out its scale.
        Transform tr = transform;
        while (tr.parent != null) tr = tr.parent;
        scale = new Vector3(1f / (tr.localScale.x), 1f / (tr.localScale.y), 1f / (tr.localScale.z));
        // 0.5625 is 9/16, so a 9:16 screen gives a factor of 1 and a 3:4 screen gives 0.75 /
        // 0.5625 ≈ 1.33.
        scale *= (float)Screen.width / (float)Screen.height / (0.5625f);
        // Start waits for the row build, which deactivates the journal one frame later.
        yield return Create();
    }

    /// <summary>
    /// Picks the first data entry whose foodNumber exceeds avaliableFoods, and hides the panel when
    /// there is none. For example, backsToOpen 5 and current task 3 make the label x3.
    /// </summary>
    void HelperBG()
    {
        int i = 0;
        for (; i < data.Count; i++)
        {
            if (data[i].foodNumber > avaliableFoods) break;
        }
        if (i >= data.Count)
        {
            helperBG.gameObject.SetActive(false);
            return;
        }
        helperBG.gameObject.SetActive(true);
        lblBacksToOpen.text = "x" + (data[i].backsToOpen - Tasker.Instance().GetCurrentTaskNum() + 1);
        foodIcon.SetSprites(data[i].sprites);
    }

    /// <summary>
    /// Rebuilds the rows for af foods, capped at food.Length so that the food[] lookups stay in
    /// range; e.g. af 4 gives 64 rows.
    /// </summary>
    public void Recreate(int af)
    {
        if (af > food.Length) af = food.Length;
        avaliableFoods = af;
        HelperBG();
        JournalCombination combination = null;
        int numVariants = avaliableFoods * avaliableFoods * avaliableFoods;
        totalCombinations = numVariants;
        openedCombinations = 0;
        // The rows are built anew, as Create builds them, so that none keeps the opened state of
        // the triplet that had its index before.
        for (int i = 0; i < combinations.Count; i++)
        {
            Destroy(combinations[i].gameObject);
        }
        combinations.Clear();
        for (int i = combinations.Count; i < numVariants; i++)
        {
            if (combinations.Count % 2 == 0) combination = Instantiate<JournalCombination>(combinationType1);
            else combination = Instantiate<JournalCombination>(combinationType2);
            combination.transform.SetParent(content);
            combination.transform.localScale = scale;
            // Row n sits at y = -220 * (n + 1), so the first row is one step below the top of the
            // content.
            combination.transform.localPosition = new Vector3(-62, -1 * 220 * (combinations.Count + 1), -110);
            combinations.Add(combination);
        }
        // k walks the rows in the same i, j, z order as the index (i * n + j) * n + z in
        // OpenCombination.
        int k = 0;
        for (int i = 0; i < avaliableFoods; i++)
        {
            for (int j = 0; j < avaliableFoods; j++)
            {
                for (int z = 0; z < avaliableFoods; z++)
                {
                    combination = combinations[k++];
                    combination.SetIngredient(0, food[i].icon);
                    combination.SetIngredient(1, food[j].icon);
                    combination.SetIngredient(2, food[z].icon);
                    Triplet trip = new Triplet(i, j, z);
                    combination.SetDress(trip);
                    Dress d = FoodCombinations.Instance().GetDress(trip);
                    if (d != null) combination.SetIcon(d.icon);
                    else Debug.LogWarning("WTF?");
                    string key = i + "." + j + "." + z;
                    if (PlayerPrefs.GetInt(key + "Forever", 0) == 1)
                    {
                        combination.Open();
                    }
                    if (PlayerPrefs.GetInt(key, 0) != 1)
                    {
                        combination.Lock();
                    }
                    else
                    {
                        combination.Unlock();
                        openedCombinations++;
                    }
                }
            }
        }
        // The content height leaves room for two extra rows; e.g. 27 rows give 29 * 220 = 6380.
        content.sizeDelta = new Vector2(0, (combinations.Count + 2) * 220);
    }

    IEnumerator Create()
    {
        HelperBG();

        int numVariants = avaliableFoods * avaliableFoods * avaliableFoods;
        totalCombinations = numVariants;
        for (int i = 0; i < combinations.Count; i++)
        {
            Destroy(combinations[i].gameObject);
        }
        combinations.Clear();
        JournalCombination combination = null;
        for (int i = 0; i < avaliableFoods; i++)
        {
            for (int j = 0; j < avaliableFoods; j++)
            {
                for (int z = 0; z < avaliableFoods; z++)
                {
                    if (combinations.Count % 2 == 0) combination = Instantiate(combinationType1);
                    else combination = Instantiate(combinationType2);
                    combination.SetIngredient(0, food[i].icon);
                    combination.SetIngredient(1, food[j].icon);
                    combination.SetIngredient(2, food[z].icon);
                    combination.transform.SetParent(content);
                    combination.transform.localScale = scale;
                    combination.transform.localPosition = new Vector3(-62, -1 * 220 * (combinations.Count + 1), -110);
                    combinations.Add(combination);
                    Triplet trip = new Triplet(i, j, z);
                    string key = i + "." + j + "." + z;
                    // closeAll zeroes all three saved keys of every triplet before they are read,
                    // so every row is built locked and not opened.
                    if (closeAll)
                    {
                        PlayerPrefs.SetInt(key + "Forever", 0);
                        PlayerPrefs.SetInt(key, 0);
                        PlayerPrefs.SetInt(key + "DIOpened", 0);
                    }
                    Dress d = FoodCombinations.Instance().GetDress(trip);
                    if (d != null)
                    {
                        combination.SetIcon(d.icon);
                        combination.SetDress(trip);
                    }
                    else Debug.LogWarning("WTF?");
                    // Open comes after SetDress, so the key it saves is this row's.
                    if (PlayerPrefs.GetInt(key + "Forever", 0) == 1)
                    {
                        combination.Open();
                    }
                    if (PlayerPrefs.GetInt(key, 0) != 1)
                    {
                        combination.Lock();
                    }
                    else
                    {
                        combination.Unlock();
                        openedCombinations++;
                    }
                }
            }
        }
        content.sizeDelta = new Vector2(0, (combinations.Count + 2) * 220);
        // The journal is deactivated one frame after the build and stays hidden until Show.
        yield return null;
        gameObject.SetActive(false);
    }

    void Update()
    {
        // The timer runs from 0 to animLength, the open curve gives the scroll rect's world y, and
        // the helper panel rises from -250 to 0 over the first half of the slide.
        if (showing)
        {
            timer += Time.deltaTime;
            if (timer >= animLength)
            {
                timer = animLength;
                showing = false;
                // cam stays off while the journal is fully shown and is turned back on by Hide.
                cam.enabled = false;
                showed = true;
            }
            float t = timer / animLength;
            float value = openCurve.Evaluate(t);
            Vector3 pos = scrollrect.position;
            pos.y = value;
            scrollrect.position = pos;
            value = -250 * (1 - 2 * t);
            if (value > 0) value = 0;
            helperBG.anchoredPosition = new Vector2(0, value);
        }
        else if (hiding)
        {
            // The slide-out moves the scroll rect up at 20 units per second and the panel down at
            // 1000. At y 10 it clamps, deactivates the journal, resets the panel to -250 and
            // raises journalClosed.
            scrollrect.position += 20f * Vector3.up * Time.deltaTime;
            helperBG.anchoredPosition += 1000 * Vector2.down * Time.deltaTime;
            if (scrollrect.position.y >= 10)
            {
                Vector3 pos = scrollrect.position;
                pos.y = 10;
                scrollrect.position = pos;
                hiding = false;
                gameObject.SetActive(false);
                helperBG.anchoredPosition = new Vector2(0, -250);
                GameAction.TriggerAction(GameAction.Type.journalClosed);
            }
        }
    }

    bool showing;
    bool showed;
    bool showAd = false;
    /// <summary>
    /// The first Show only starts the banner timer. Once 180 seconds have passed, the next Show
    /// only sets showAd, and the Show after it tries the banner and restarts the timer.
    /// </summary>
    public void Show()
    {
        Debug.Log("Open journal " + (Time.realtimeSinceStartup - lastShowTime));
        if (lastShowTime <= 0)
        {
            lastShowTime = Time.realtimeSinceStartup;
        }
        else
        {
            if (Time.realtimeSinceStartup - lastShowTime >= 180)
            {
                if (showAd)
                {
                    AdsController.Instance().TryToShowLargeBanner();
                    lastShowTime = Time.realtimeSinceStartup;
                    showAd = false;
                }
                else
                {
                    showAd = true;
                }
            }
        }
        HelperBG();
        // Example label: 5/27.
        lblOpenedCombinations.text = openedCombinations + "/" + totalCombinations;
        GameAction.TriggerAction(GameAction.Type.openJournal);
        AudioPlayer.Instance().Play(click, false, true);
        timer = 0;
        gameObject.SetActive(true);
        // Clearing hiding lets a Show made during the slide-out take over.
        hiding = false;
        showing = true;
    }

    bool hiding;
    /// <summary>
    /// The slide-up itself runs in Update; showed is cleared at once, so IsJournalShowed turns
    /// false.
    /// </summary>
    public void Hide()
    {
        AudioPlayer.Instance().Play(click, false, true);
        showing = false;
        hiding = true;
        showed = false;
        cam.enabled = true;
        GameAction.TriggerAction(GameAction.Type.closeJournal);
    }

    public bool IsJournalShowed()
    {
        // True from Show until Hide, both during the slide-in and while fully shown.
        return showing || showed;
    }

    public void OpenCombination(Triplet t)
    {
        // Index in build order; with 3 foods, (1, 2, 0) gives (1 * 3 + 2) * 3 + 0 = 15.
        int index = (t.i1 * avaliableFoods + t.i2) * avaliableFoods + t.i3;
        string key = t.i1 + "." + t.i2 + "." + t.i3;
        if (index >= 0 && index < combinations.Count)
        {
            combinations[index].Unlock(true);
            // Counted only when the row was not saved as unlocked yet.
            if (PlayerPrefs.GetInt(key, 0) == 0)
                openedCombinations++;
        }
        // newDressOpened fires only the first time a key is saved, even for a triplet outside the
        // built rows.
        if (PlayerPrefs.GetInt(key, 0) == 0)
        {
            GameAction.TriggerAction(GameAction.Type.newDressOpened, key);
        }
        PlayerPrefs.SetInt(key, 1);
    }

    public void OpenCupboard(JournalCombination comb, bool opened)
    {
        // Hands the pressed row, and whether it is opened, to the pig.
        pig.Show(comb, opened);
    }

    #endregion
}
