/*
 * One journal row for a food triplet: three ingredient sprites, a dress sprite, a background, a
 * lock icon and a task icon. SetDress has to come before Unlock or Open, because it sets the
 * triplet, the PlayerPrefs key and whether the dress has a diary task icon. Lock greys the row out
 * and blanks the dress. Unlock colours the row, shows the dress, and shows the lock icon unless
 * the row is opened. Pressed passes the row to the journal's cupboard when the row is opened or
 * its lock icon is showing.
 */
using UnityEngine;

public class JournalCombination : MonoBehaviour {
    public SpriteRenderer[] ingredients;
    public SpriteRenderer dress;
    public SpriteRenderer bg;
    public SpriteRenderer lockIcon;
    public SpriteRenderer taskIcon;
    public Sprite emptySprite;
    Sprite dressSprite;
    public Color enabledColor;
    public Color disabledColor;
    Triplet comb;

    bool isTaskItem = false;
    string key;
    bool opened = false;

    public void SetIngredient(int i, Sprite s)
    {
        if (i < 0 || i >= ingredients.Length) return;
        ingredients[i].sprite = s;
    }

    public void SetIcon(Sprite s)
    {
        dressSprite = s;
    }

    public string Key()
    {
        return key;
    }

    public void SetDress(Triplet t)
    {
        comb = t;
        key = t.i1 + "." + t.i2 + "." + t.i3;
        Dress d = FoodCombinations.Instance().GetDress(t);
        taskIcon.sprite = Tasker.Instance().GetDiaryTaskIcon(d);
        // A dress with no diary task icon makes the row a non-task item, and then Unlock never
        // shows the task icon.
        isTaskItem = taskIcon.sprite != null;
        taskIcon.gameObject.SetActive(false);
    }

    public Dress GetDress()
    {
        return FoodCombinations.Instance().GetDress(comb);
    }

    public Triplet GetCombination()
    {
        return comb;
    }

    public void Lock()
    {
        for (int i = 0; i < ingredients.Length; i++)
        {
            ingredients[i].color = disabledColor;
        }
        bg.color = disabledColor;
        dress.color = disabledColor;
        dress.sprite = emptySprite;
        taskIcon.gameObject.SetActive(false);
        lockIcon.gameObject.SetActive(false);
    }

    public void Unlock(bool itemDressed = false)
    {
        for (int i = 0; i < ingredients.Length; i++)
        {
            ingredients[i].color = enabledColor;
        }
        bg.color = enabledColor;
        dress.color = enabledColor;
        if (dressSprite != null)
        {
            dress.sprite = dressSprite;
        }
        if (isTaskItem)
        {
            // The task icon shows once it has been saved under key + "DIOpened". Otherwise it is
            // saved and shown only by Unlock(true) for a dress of the current task.
            if (PlayerPrefs.GetInt(key + "DIOpened", 0) == 1)
            {
                taskIcon.gameObject.SetActive(true);
            }
            else if (itemDressed)
            {
                Dress d = FoodCombinations.Instance().GetDress(comb);
                if (Tasker.Instance().IsDressForCurrentTak(d))
                {
                    PlayerPrefs.SetInt(key + "DIOpened", 1);
                    taskIcon.gameObject.SetActive(true);
                }
            }
        }
        if (opened)
        {
            lockIcon.gameObject.SetActive(false);
        }
        else
        {
            // An unlocked row that is not opened shows the lock icon, and Pressed needs that icon
            // to act.
            lockIcon.gameObject.SetActive(true);
        }
    }

    public void Open()
    {
        opened = true;
        lockIcon.gameObject.SetActive(false);
        string key = comb.i1 + "." + comb.i2 + "." + comb.i3;
        PlayerPrefs.SetInt(key + "Forever", 1);
    }

    public void Pressed()
    {
        GameAction.TriggerAction(GameAction.Type.openDressForever);
        if (opened) Journal.Instance().OpenCupboard(this, true);
        else
        {
            // A locked row has its lock icon hidden, so its press ends here, although
            // openDressForever has already been raised.
            if (lockIcon.gameObject.activeSelf == false) return;
            Journal.Instance().OpenCupboard(this, false);
        }
    }
}
