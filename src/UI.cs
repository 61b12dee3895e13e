/*
 * Drives the bottom menu: a panel that slides up and down, three tabbed sections (food, purchases,
 * options) scrolled sideways with page arrows, confirmation dialogs shown through Popup, the money
 * counter, store prices, the sound toggle and social links with a one-time reward. Update polls
 * Escape, steps the panel slide and eases the sections strip toward the current section's page;
 * the public handlers mostly change flags and target positions that Update and the arrow
 * coroutines then animate. Most handlers first ask GameAction whether the action is allowed, and
 * this class registers AllowActions as a checker that answers false while one of its dialogs is
 * open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;

public class UI : MonoSingleton<UI>
{
    public GameObject btnCloseMenu;
    public RectTransform panelMenu;

    public RectTransform content;
    Vector3 contentVelocity;

    public RectTransform sections;
    /// <summary>
    /// Velocity carried between frames by SmoothDamp while the sections strip eases to its target.
    /// </summary>
    Vector3 sectionsVelocity;

    /// <summary>
    /// Each tab has an unselected image (1), a selected image (2) and an icon; the SwitchTo methods
    /// enable the selected image and hide the icon for the chosen tab only.
    /// </summary>
    public Image bfood1;
    public Image bfood2;
    public SpriteRenderer iconFood;
    public Image bMany1;
    public Image bMany2;
    public SpriteRenderer iconMoney;
    public Image bOptions1;
    public Image bOptions2;
    public SpriteRenderer iconOptions;
    public RectTransform bRight;
    public RectTransform bLeft;
    public Image btnSound;

    public Sprite sSoundOn;
    public Sprite sSoundOff;

    public Text money;

    public Balloons balloons;

    /// <summary>
    /// Food slots; indexes 3, 4 and 5 are the ones guarded by lock1, lock2 and lock3.
    /// </summary>
    public FoodFactory[] foods;

    public SpriteRenderer lock1;
    public SpriteRenderer lock2;
    public SpriteRenderer lock3;


    /// <summary>
    /// Strip x for each tab's current page; Right and Left move them between pages: food 0 and
    /// -290, purchases -840 and -1160, options -1698 and -1858.
    /// </summary>
    float iapPosition = -840;
    float foodPosition = 0;
    float optionsPosition = -1698;

    int foodPage = 0;
    int iapPage = 0;
    int optionsPage = 0;

    /// <summary>
    /// Objects shown only on options page 0 or page 1; Right and Left swap their active state.
    /// </summary>
    public List<GameObject> optionsPage0;
    public List<GameObject> optionsPage1;

    /// <summary>
    /// Panel's anchored y when open; the opening slide clamps to it.
    /// </summary>
    float menuShowPosition = 290;
    float menuHidePosition;

    /// <summary>
    /// Cast to int this gives the index sent with showMenu, so the order matters: food 0, iap 1,
    /// options 2.
    /// </summary>
    enum SelectedSection
    {
        food,
        iap,
        options
    }

    SelectedSection currSection;

    /// <summary>
    /// Mirrors the saved setting: PlayerPrefs key musicOffOn is 1 when sound is off, 0 or absent
    /// when on.
    /// </summary>
    bool soundOn = true;

    void Start()
    {
        // Runs first because it removes one entry from buttons, and the bonus badges and
        // GoToSocial use the shifted indexes.
        VKOrFB();

        // Unlocks slots beyond the first three: a count of 5, for example, hides lock1 and lock2
        // and opens foods 3 and 4, leaving slot 5 locked.
        int avaliableLocks = GameController.Instance().avaliableFoods;
        if (avaliableLocks > 3)
        {
            lock1.gameObject.SetActive(false);
            foods[3].opened = true;
        }
        if (avaliableLocks > 4)
        {
            lock2.gameObject.SetActive(false);
            foods[4].opened = true;
        }
        if (avaliableLocks > 5)
        {
            lock3.gameObject.SetActive(false);
            foods[5].opened = true;
        }
        // Comes after the opened flags are set, because SetMoney reads them to dim the slots.
        SetMoney(GameController.Instance().Money());

        if (PlayerPrefs.GetInt("musicOffOn", 0) == 1)
        {
            soundOn = false;
            btnSound.sprite = sSoundOff;
        }
        else
        {
            soundOn = true;
            btnSound.sprite = sSoundOn;
        }

        // Store prices may not be ready yet, so they are polled in a coroutine.
        StartCoroutine(InitPricesCoroutine());

        HideOrShowLeftRight();

        // Hides the reward badge of each social link already visited, using the key GoToSocial
        // writes.
        for (int i = 0; i < imgBonus.Count; i++)
        {
            if (PlayerPrefs.GetInt("GoToSocial" + i, 0) == 1)
            {
                imgBonus[i].gameObject.SetActive(false);
            }
        }

        GameAction.AddChecker(AllowActions);
    }

    void Update()
    {
        // Escape closes the topmost open thing in order: popup, pig, journal, menu; with nothing
        // open it asks to quit through dialog 3.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Popup " + Popup.Instance().IsShowing());
            Debug.Log("Pig " + Pig.Instance().IsShowing());
            Debug.Log("Is menu showed " + IsMenuShowed());
            Debug.Log("Is journal showed " + Journal.Instance().IsJournalShowed());

            if (Popup.Instance().IsShowing())
            {
                // Answers the popup as No; this class's dialogs 0, 1 and 4 set no No callback, so
                // Escape leaves them open.
                Popup.Instance().No();
            }
            else if (Pig.Instance().IsShowing())
            {
                Pig.Instance().Close();
            }
            else if (Journal.Instance().IsJournalShowed())
            {
                Journal.Instance().Hide();
            }
            else if (IsMenuShowed())
            {
                HideMenu();
            }
            else
            {
                ShowDialog(3);
            }
        }
        
        // Moves the panel up each frame; on reaching or passing menuShowPosition it snaps there,
        // clears the flag, hides the tap button and reports showMenu with the section index.
        if (showMenu)
        {
            if (panelMenu.anchoredPosition.y < menuShowPosition)
            {
                panelMenu.Translate(Vector2.up * Time.deltaTime * 8);
            }
            if (panelMenu.anchoredPosition.y >= menuShowPosition)
            {
                Vector2 pos = panelMenu.anchoredPosition;
                pos.y = menuShowPosition;
                panelMenu.anchoredPosition = pos;
                showMenu = false;
                GameController.Instance().HideTapButton();
                GameAction.TriggerAction(GameAction.Type.showMenu, (int)currSection);
            }
        }
        else if (hideMenu)
        {
            // Closing works the same way downward toward menuHidePosition and reports hideMenu on
            // arrival.
            if (panelMenu.anchoredPosition.y > menuHidePosition)
            {
                panelMenu.Translate(Vector2.down * Time.deltaTime * 8);
            }
            if (panelMenu.anchoredPosition.y <= menuHidePosition)
            {
                Vector2 pos = panelMenu.anchoredPosition;
                pos.y = menuHidePosition;
                panelMenu.anchoredPosition = pos;
                hideMenu = false;
                GameAction.TriggerAction(GameAction.Type.hideMenu);
            }
        }

        // Runs every frame whatever the menu state, easing the strip to the current section's page
        // with a 0.2 second smooth time.
        if (currSection == SelectedSection.food)
        {
            sections.localPosition = Vector3.SmoothDamp(sections.localPosition, new Vector2(foodPosition, 0), ref sectionsVelocity, 0.2f);
        }
        else
        if (currSection == SelectedSection.iap)
        {
            sections.localPosition = Vector3.SmoothDamp(sections.localPosition, new Vector2(iapPosition, 0), ref sectionsVelocity, 0.2f);
        }
        else
        if (currSection == SelectedSection.options)
        {
            sections.localPosition = Vector3.SmoothDamp(sections.localPosition, new Vector2(optionsPosition, 0), ref sectionsVelocity, 0.2f);
        }
    }

    bool showMenu = false;
    bool hideMenu = false;

    /// <summary>
    /// Only sets flags, and Update does the motion; clearing hideMenu here reverses a close in
    /// progress.
    /// </summary>
    public void ShowMenu()
    {
        if (!GameAction.Allowed(GameAction.Type.showMenu))
            return;
        Click();
        hideMenu = false;
        showMenu = true;
        btnCloseMenu.SetActive(true);
    }

    /// <summary>
    /// The tap button comes back at once, before the panel has finished sliding down; the click
    /// sound plays only when asked.
    /// </summary>
    public void HideMenu(bool withSound = false)
    {
        if (!GameAction.Allowed(GameAction.Type.hideMenu))
            return;
        GameController.Instance().ShowTapButton();
        if (withSound)
            Click();
        showMenu = false;
        hideMenu = true;
        btnCloseMenu.SetActive(false);
    }

    /// <summary>
    /// True from the moment opening starts, and also while a closing panel has not yet dropped
    /// below the open position.
    /// </summary>
    public bool IsMenuShowed()
    {
        return showMenu || panelMenu.anchoredPosition.y >= menuShowPosition;
    }

    public AudioClip click;

    void Click()
    {
        AudioPlayer.Instance().Play(click, false, true);
    }

    bool contentMove = false;

    bool switchToFood = false;
    bool switchToIAP = false;
    bool switchToOptions = false;

    /// <summary>
    /// Moves the current section to its second page; when it is already there, only the click and
    /// arrow refresh happen, plus resetting the options objects.
    /// </summary>
    public void Right()
    {
        if (!GameAction.Allowed(GameAction.Type.leafMenu))
            return;
        Click();
        if (currSection == SelectedSection.food && foodPage == 0)
        {
            foodPosition = -290;
            foodPage = 1;
        }
        else if (currSection == SelectedSection.iap && iapPage == 0)
        {
            iapPosition = -1160;
            iapPage = 1;
        }
        else if (currSection == SelectedSection.options)
        {
            // Page 0 becomes 1, so the check below sees page 1, shows the page 1 objects and hides
            // the page 0 ones.
            if (optionsPage == 0)
            {
                optionsPosition = -1858;
                optionsPage = 1;
            }
            if (optionsPage == 0)
            {
                for (int i = 0; i < optionsPage1.Count; i++)
                {
                    optionsPage1[i].SetActive(false);
                }
                for (int i = 0; i < optionsPage0.Count; i++)
                {
                    optionsPage0[i].SetActive(true);
                }
            }
            else
            if (optionsPage == 1)
            {
                for (int i = 0; i < optionsPage0.Count; i++)
                {
                    optionsPage0[i].SetActive(false);
                }
                for (int i = 0; i < optionsPage1.Count; i++)
                {
                    optionsPage1[i].SetActive(true);
                }
            }
        }
        HideOrShowLeftRight();
    }

    /// <summary>
    /// Mirror of Right: returns the current section to its first page.
    /// </summary>
    public void Left()
    {
        if (!GameAction.Allowed(GameAction.Type.leafMenu))
            return;
        Click();
        if (currSection == SelectedSection.food && foodPage == 1)
        {
            foodPosition = 0;
            foodPage = 0;
        }
        else if (currSection == SelectedSection.iap && iapPage == 1)
        {
            iapPosition = -840;
            iapPage = 0;
        }
        else if (currSection == SelectedSection.options)
        {
            // optionsPage is never set to 2, so only 1 to 0 is reached.
            if (optionsPage == 2)
            {
                optionsPosition = -2178;
                optionsPage = 1;
            }
            else
            if (optionsPage == 1)
            {
                optionsPosition = -1698;
                optionsPage = 0;
            }
            if (optionsPage == 0)
            {
                for (int i = 0; i < optionsPage1.Count; i++)
                {
                    optionsPage1[i].SetActive(false);
                }
                for (int i = 0; i < optionsPage0.Count; i++)
                {
                    optionsPage0[i].SetActive(true);
                }
            }
            else
            if (optionsPage == 1)
            {
                for (int i = 0; i < optionsPage0.Count; i++)
                {
                    optionsPage0[i].SetActive(false);
                }
                for (int i = 0; i < optionsPage1.Count; i++)
                {
                    optionsPage1[i].SetActive(true);
                }
            }
        }
        HideOrShowLeftRight();
    }

    /// <summary>
    /// Food and purchase sections hide both arrows; options shows only the arrow toward its other
    /// page. Passing false makes each slide animate, while true would place the arrow at once.
    /// </summary>
    void HideOrShowLeftRight()
    {
        if (currSection == SelectedSection.food)
        {
            StartCoroutine("HideBtnLeft", false);
            StartCoroutine("HideBtnRight", false);
        }
        else
        if (currSection == SelectedSection.iap)
        {
            StartCoroutine("HideBtnLeft", false);
            StartCoroutine("HideBtnRight", false);
        }
        else
        if (currSection == SelectedSection.options)
        {
            if (optionsPage == 0)
            {
                StartCoroutine("HideBtnLeft", false);
                StartCoroutine("ShowBtnRight", false);
            }
            else
            if (optionsPage == 1)
            {
                StartCoroutine("ShowBtnLeft", false);
                StartCoroutine("HideBtnRight", false);
            }
        }
    }

    /// <summary>
    /// Slides the left arrow out to x = -62 at 160 units per second, so from the shown x of -2 it
    /// takes 60 / 160 = 0.375 seconds; the last step can overshoot, and the final assignment lands
    /// it exactly on the target.
    /// </summary>
    IEnumerator HideBtnLeft(bool init = false)
    {
        // Stops the opposite slide by name; the slides are started by name, so only one of a pair
        // runs.
        StopCoroutine("ShowBtnLeft");
        Vector2 pos = bLeft.anchoredPosition;
        float targetPos = -62f;
        while (!init && pos.x > targetPos)
        {
            pos.x -= 160 * Time.deltaTime;
            bLeft.anchoredPosition = pos;
            yield return null;
        }
        pos.x = targetPos;
        bLeft.anchoredPosition = pos;
    }

    /// <summary>
    /// Slides the left arrow in to x = -2, clamping each step so it never passes the target.
    /// </summary>
    IEnumerator ShowBtnLeft(bool init = false)
    {
        StopCoroutine("HideBtnLeft");
        Vector2 pos = bLeft.anchoredPosition;
        float targetPos = -2f;
        while (!init && pos.x < targetPos)
        {
            pos.x += 160 * Time.deltaTime;
            if (pos.x > targetPos)
                pos.x = targetPos;
            bLeft.anchoredPosition = pos;
            yield return null;
        }
        pos.x = targetPos;
        bLeft.anchoredPosition = pos;
    }

    /// <summary>
    /// Right-arrow counterpart of HideBtnLeft, moving out to x = 62.
    /// </summary>
    IEnumerator HideBtnRight(bool init = false)
    {
        StopCoroutine("ShowBtnRight");
        Vector2 pos = bRight.anchoredPosition;
        float targetPos = 62f;
        while (!init && pos.x < targetPos)
        {
            pos.x += 160 * Time.deltaTime;
            bRight.anchoredPosition = pos;
            yield return null;
        }
        pos.x = targetPos;
        bRight.anchoredPosition = pos;
    }

    /// <summary>
    /// Right-arrow counterpart of ShowBtnLeft, moving in to x = 2.
    /// </summary>
    IEnumerator ShowBtnRight(bool init = false)
    {
        StopCoroutine("HideBtnRight");
        Vector2 pos = bRight.anchoredPosition;
        float targetPos = 2f;
        while (!init && pos.x > targetPos)
        {
            pos.x -= 160 * Time.deltaTime;
            if (pos.x < targetPos)
                pos.x = targetPos;
            bRight.anchoredPosition = pos;
            yield return null;
        }
        pos.x = targetPos;
        bRight.anchoredPosition = pos;
    }

    /// <summary>
    /// Reports menuSelected with index 0 before switching; the food tab shows its selected image
    /// without its icon, and the others show their unselected image and icon.
    /// </summary>
    public void SwitchToFood()
    {
        if (!GameAction.Allowed(GameAction.Type.leafMenu))
            return;
        GameAction.TriggerAction(GameAction.Type.menuSelected, 0);
        currSection = SelectedSection.food;
        Click();
        bfood1.enabled = false;
        bfood2.enabled = true;
        iconFood.enabled = false;
        bMany1.enabled = true;
        bMany2.enabled = false;
        iconMoney.enabled = true;
        bOptions1.enabled = true;
        bOptions2.enabled = false;
        iconOptions.enabled = true;
        HideOrShowLeftRight();
    }

    /// <summary>
    /// Same as SwitchToFood for the purchases tab, index 1.
    /// </summary>
    public void SwitchToIAP()
    {
        if (!GameAction.Allowed(GameAction.Type.leafMenu))
            return;
        GameAction.TriggerAction(GameAction.Type.menuSelected, 1);
        currSection = SelectedSection.iap;
        Click();
        bfood1.enabled = true;
        bfood2.enabled = false;
        iconFood.enabled = true;
        bMany1.enabled = false;
        bMany2.enabled = true;
        iconMoney.enabled = false;
        bOptions1.enabled = true;
        bOptions2.enabled = false;
        iconOptions.enabled = true;
        HideOrShowLeftRight();
    }

    /// <summary>
    /// Same for the options tab, index 2; its page number is kept, so the arrows match whichever
    /// options page was last open.
    /// </summary>
    public void SwitchToOptions()
    {
        if (!GameAction.Allowed(GameAction.Type.leafMenu))
            return;
        GameAction.TriggerAction(GameAction.Type.menuSelected, 2);
        currSection = SelectedSection.options;
        Click();
        bfood1.enabled = true;
        bfood2.enabled = false;
        iconFood.enabled = true;
        bMany1.enabled = true;
        bMany2.enabled = false;
        iconMoney.enabled = true;
        bOptions1.enabled = false;
        bOptions2.enabled = true;
        iconOptions.enabled = false;
        HideOrShowLeftRight();
    }

    /// <summary>
    /// Flips sound, saves the choice under musicOffOn (1 means off) and switches the audio player;
    /// the click is played after the switch.
    /// </summary>
    public void SwitchSound()
    {
        soundOn = !soundOn;
        if (soundOn)
        {
            btnSound.sprite = sSoundOn;
            PlayerPrefs.SetInt("musicOffOn", 0);
            AudioPlayer.Instance().On();
        }
        else
        {
            btnSound.sprite = sSoundOff;
            PlayerPrefs.SetInt("musicOffOn", 1);
            AudioPlayer.Instance().Off();
        }
        Click();
    }

    /// <summary>
    /// Named sprite sequence for one dialog's popup; dialogs is indexed by dialog number.
    /// </summary>
    [Serializable]
    public class Sprites
    {
        public string name;
        public List<Sprite> list;
    }

    public List<Sprites> dialogs;

    /// <summary>
    /// Dialog that Yes will act on, -1 before any has been shown.
    /// </summary>
    int dialogNum = -1;
    bool allowActions = true;

    /// <summary>
    /// Numbers out of range do nothing. Dialogs 0, 1 and 4 get only a Yes button and no click, and
    /// the rest get Yes, No and a click; allowActions stays false until Yes or No runs.
    /// </summary>
    public void ShowDialog(int i)
    {
        Debug.Log("Show dialog " + i);

        if (i < 0 || i >= dialogs.Count)
            return;

        allowActions = false;
        dialogNum = i;

        if (i == 0 || i == 1 || i == 4)
        {
            Popup.Instance().SetCallbacks(Yes);
            Popup.Instance().ShowAnimated(dialogs[i].list);
        }
        else
        {
            Popup.Instance().SetCallbacks(Yes, No);
            Popup.Instance().ShowAnimated(dialogs[i].list);
            Click();
        }
    }

    /// <summary>
    /// Re-enables actions and closes the popup, then acts on the answered dialog: 0, 1 and 4 offer
    /// a discount one second later, 2 resets the duck, 3 quits the application.
    /// </summary>
    void Yes()
    {
        allowActions = true;
        Click();
        Popup.Instance().HideAnimated();

        if (dialogNum == 0 || dialogNum == 1 || dialogNum == 4)
        {
            Invoke("OfferDiscount", 1.0f);
        }
        if (dialogNum == 2)
        {
            Duck.Instance().Reset();
        }
        if (dialogNum == 3)
        {
            Application.Quit();
        }
    }

    void OfferDiscount()
    {
        Discounts.Instance().OpenNextDiscount();
    }

    /// <summary>
    /// Declining only re-enables actions and closes the popup.
    /// </summary>
    void No()
    {
        allowActions = true;
        Click();
        Popup.Instance().HideAnimated();
    }

    /// <summary>
    /// Checker registered in Start; its answer ignores the action type and parameters.
    /// </summary>
    bool AllowActions(GameAction.Type type, List<object> parameters)
    {
        return allowActions;
    }

    /// <summary>
    /// Shows the amount, optionally animates the balloons and refreshes a RectFitter above the text
    /// so its box fits the new width, then makes each food slot usable only if it is opened and its
    /// price is at most m.
    /// </summary>
    public void SetMoney(int m, bool animate = false)
    {
        money.text = m.ToString();
        if (animate)
            balloons.Animate();
        RectFitter rectFitter = money.GetComponentInParent<RectFitter>();
        if (rectFitter != null)
        {
            rectFitter.Refresh();
        }
        for (int i = 0; i < foods.Length; i++)
        {
            if (foods[i].foodPrefab.price > m || !foods[i].opened)
            {
                foods[i].active = false;
                // Unusable slots are drawn at alpha 77/255, about 30%; with 50 money, a slot
                // priced 60 is dimmed.
                foods[i].icon.color = new Color(1f, 1f, 1f, 77f / 255f);
            }
            else
            {
                foods[i].active = true;
                foods[i].icon.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Does nothing until the store is ready; then label i gets store price i, and pricesInited
    /// stops the polling.
    /// </summary>
    void InitPrices()
    {
        if (!IAPController.Instance().Ready())
            return;
        for (int i = 0; i < prices.Count; i++)
        {
            prices[i].text = IAPController.Instance().GetPrice(i);
        }
        pricesInited = true;
    }

    /// <summary>
    /// Retries every half second until InitPrices succeeds.
    /// </summary>
    IEnumerator InitPricesCoroutine()
    {
        while (!pricesInited)
        {
            InitPrices();

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Unlocks the first still-locked slot in the order 3, 4, 5 and shows dialog 0, 1 or 4, whose
    /// Yes then offers a discount; when all are unlocked it offers a discount at once. Money is
    /// applied again afterwards so the new slot's dimming updates.
    /// </summary>
    public void OpenNextFood()
    {
        if (lock1.gameObject.activeSelf)
        {
            ShowDialog(0);
            lock1.gameObject.SetActive(false);
            foods[3].opened = true;
        }
        else
        if (lock2.gameObject.activeSelf)
        {
            ShowDialog(1);
            lock2.gameObject.SetActive(false);
            foods[4].opened = true;
        }
        else
        if (lock3.gameObject.activeSelf)
        {
            ShowDialog(4);
            lock3.gameObject.SetActive(false);
            foods[5].opened = true;
        }
        else
        {
            OfferDiscount();
        }
        SetMoney(GameController.Instance().Money());
    }
        
    public Text lblPrice1;
    public Text lblPrice2;
    public Text lblPrice3;
    public Text lblPrice4;
    public Text lblPrice5;

    /// <summary>
    /// Price labels filled in index order from the store.
    /// </summary>
    public List<Text> prices;

    bool pricesInited = false;

    /// <summary>
    /// Sprites and link for one social button.
    /// </summary>
    [Serializable]
    public class Buttons
    {
        public Sprite unpressed;
        public Sprite pressed;
        public string url;
    }

    /// <summary>
    /// btnSocials, buttons and imgBonus are matched by index, counted after VKOrFB has removed one
    /// entry from buttons.
    /// </summary>
    public List<Button> btnSocials;

    public List<Buttons> buttons;

    public List<Image> imgBonus;
    public GameObject bonusPrefab;

    /// <summary>
    /// Opens the link every time; the 20-money reward, bonus effect and badge removal happen only
    /// on the first visit for index i, recorded under GoToSocial plus i.
    /// </summary>
    public void GoToSocial(int i)
    {
        Application.OpenURL(buttons[i].url);
        if (PlayerPrefs.GetInt("GoToSocial" + i, 0) == 0)
        {
            PlayerPrefs.SetInt("GoToSocial" + i, 1);
            Instantiate(bonusPrefab, imgBonus[i].transform.position, Quaternion.identity);
            GameController.Instance().AddMoney(20);
            imgBonus[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps one of the first two social entries by system language: Russian removes entry 1 and
    /// any other language removes entry 0, so the kept one ends up at index 0. A second call would
    /// remove another entry.
    /// </summary>
    private void VKOrFB()
    {
        if (Application.systemLanguage != SystemLanguage.Russian)
        {
            buttons.RemoveAt(0);
        }
        else
        {
            buttons.RemoveAt(1);
        }
        for (int i = 0; i < buttons.Count && i < btnSocials.Count; i++)
        {
            btnSocials[i].image.sprite = buttons[i].unpressed;
            // SpriteState is a struct, so it is copied, changed and assigned back; changing the
            // copy alone would not reach the button.
            var spriteSwap = btnSocials[i].spriteState;
            spriteSwap.pressedSprite = buttons[i].pressed;
            btnSocials[i].spriteState = spriteSwap;
        }
    }
}
