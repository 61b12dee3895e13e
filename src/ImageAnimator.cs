/*
 * Shows frames from a sprite list on a UI Image and registers with SpriteAnimationSynchronizer
 * once it has found its Image, unregistering on destroy. SetSprite shows the given index wrapped
 * to the list length, or with synchronized off steps its own frame counter instead. SetCallback
 * arms a countdown of SetSprite calls after which a callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageAnimator : MonoBehaviour, ISpriteAnimationSynchronized
{
    private Image img;
    public List<Sprite> sprites;
    public bool synchronized = true;
    int currFrame = -1;
    private Action onNFramesChanged;
    private int counter;

    void Start()
    {
        if (img == null)
        {
            img = GetComponent<Image>();
            SpriteAnimationSynchronizer.Instance().Add(this);
        }
    }
    public void SetSprites(List<Sprite> list)
    {
        sprites.Clear();
        if (list != null)
        {
            sprites.AddRange(list);
        }
        SetSprite(0);
    }

    public void SetSprite(int s)
    {
        if (img == null)
        {
            img = GetComponent<Image>();
            SpriteAnimationSynchronizer.Instance().Add(this);
        }

        if (sprites.Count <= 0)
            return;

        if (!enabled)
            return;

        // Counts only calls made while sprites exist and the component is enabled; with n = 3 the
        // callback runs on the third such call, and n = 0 never fires.
        if (counter > 0)
        {
            counter--;
            if (counter <= 0)
            {
                if (onNFramesChanged != null)
                {
                    onNFramesChanged();
                }
            }
        }

        s %= sprites.Count;

        if (synchronized)
        {
            img.sprite = sprites[s];
        }
        else
        {
            currFrame = (currFrame + 1) % sprites.Count;
            img.sprite = sprites[currFrame];
        }
    }

    public void SetCallback(int n, Action callback)
    {
        this.counter = n;
        this.onNFramesChanged = callback;
    }

    void OnDestroy()
    {
        SpriteAnimationSynchronizer.Instance().Remove(this);
    }
}
