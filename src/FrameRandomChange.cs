/*
 * Each SetSprite(s) call counts down. When the count reaches zero, frame s in the animator's list
 * is swapped for sprite and shown, and the next call puts the original back. The countdown
 * restarts at 3 to 5 times the synchronizer's speed. Example: speed 2 and a roll of 4.3 give
 * counter 8, so the swap happens on the eighth call. Start joins the synchronizer, and OnDestroy
 * leaves it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame random change.
/// </summary>
[RequireComponent(typeof(SpriteAnimator))]
public class FrameRandomChange : MonoBehaviour, ISpriteAnimationSynchronized
{
    public Sprite sprite;
    int counter;
    SpriteRenderer sr;
    SpriteAnimator sa;

    int storedInd;
    Sprite storedSprite;
    bool restore;

    void Start()
    {
        SpriteAnimationSynchronizer.Instance().Add(this);

        sa = GetComponent<SpriteAnimator>();
        sr = GetComponent<SpriteRenderer>();

        SetCounter();
    }

    public void SetSprite(int s) 
    {
        // The earlier swap is restored before anything else, so the replacement frame shows for
        // one call only.
        if (restore)
        {
            sa.sprites[storedInd] = storedSprite;
            sr.sprite = storedSprite;
            restore = false;
        }

        counter--;

        if (counter > 0)
        {
            return;    
        }

        storedInd = s;
        storedSprite = sa.sprites[s];
        sa.sprites[s] = sprite;
        sr.sprite = sprite;

        SetCounter();

        restore = true;
    }

    void OnDestroy()
    {
        SpriteAnimationSynchronizer.Instance().Remove(this);
    }

    void SetCounter()
    {
        counter = (int)(UnityEngine.Random.Range(3f, 5f) * SpriteAnimationSynchronizer.Instance().speed);
    }

}
