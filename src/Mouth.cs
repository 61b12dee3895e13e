/*
 * Animates the duck's mouth and eats Food entering its trigger. Food that is not farFromMouth is
 * held and every SpriteAnimator frame becomes openMouth; once food.canEat, Update swaps in the
 * eating frames, asks GameController.Eat unless onlyAnimate, spits one second later if refused,
 * destroys the food and arms a six-frame restore. Food leaving uneaten arms a three-frame restore.
 * currFrame is the index last passed to SetSprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Mouth : MonoBehaviour, ISpriteAnimationSynchronized
{
    private List<Sprite> storedMouth = new List<Sprite>();
    Food food;
    public Sprite openMouth;
    public List<Sprite> animMouth;
    public List<Sprite> spitAnim;

    SpriteRenderer sr;
    SpriteAnimator sa;
    int currFrame;
    public bool onlyAnimate;

    private void Start()
    {
        SpriteAnimationSynchronizer.Instance().Add(this);
        sa = GetComponent<SpriteAnimator>();
        sr = GetComponent<SpriteRenderer>();
        // A separate copy of the original frames, since entries of the animator's list are
        // overwritten in place below.
        storedMouth.Clear();
        for(int i = 0; i < sa.sprites.Count; i++)
        {
            storedMouth.Add(sa.sprites[i]);
        }
    }

    void Update()
    {
        if (!enabled)
            return;
        if (food == null)
            return;
        if (food.canEat)
        {
            // animMouth needs at least as many sprites as the animator's list.
            for(int i = 0; i < sa.sprites.Count; i++)
            {
                sa.sprites[i] = animMouth[i];
            }
            sr.sprite = sa.sprites[currFrame];
            if (!onlyAnimate)
            {
                if (!GameController.Instance().Eat(food))
                {
                    this.Invoke("_Spit", 1f);
                }
            }
            food.Eaten();
            Destroy(food.gameObject);
            food = null;
            sa.SetCallback(6, EndEatAnim);
        }
    }

    public void Spit()
    {
        _Spit();
    }

    /// <summary>
    /// The animator is disabled while three spit frames show 0.1 seconds each, then re-enabled;
    /// spitAnim needs at least three sprites.
    /// </summary>
    void _Spit()
    {
        sa.enabled = false;
        StartCoroutine(SpitCoroutine());
    }

    IEnumerator SpitCoroutine()
    {
        sr.sprite = spitAnim[0];
        yield return new WaitForSeconds(0.1f);
        sr.sprite = spitAnim[1];
        yield return new WaitForSeconds(0.1f);
        sr.sprite = spitAnim[2];
        yield return new WaitForSeconds(0.1f);
        sa.enabled = true;
    }

    void EndEatAnim()
    {
        sr.sprite = storedMouth[currFrame];
        for (int i = 0; i < sa.sprites.Count; i++)
        {
            sa.sprites[i] = storedMouth[i];
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!enabled)
            return;
        // Only one food is tracked at a time; others entering meanwhile are ignored.
        if (food != null)
            return;
        food = other.GetComponent<Food>();
        if (food != null)
        {
            if (food.farFromMouth)
            {
                food = null;
                return;
            }
            sr.sprite = openMouth;
            for (int i = 0; i < sa.sprites.Count; i++)
            {
                sa.sprites[i] = openMouth;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!enabled)
            return;
        if (food == null)
            return;
        // Only the tracked food clears it; the original frames come back after three animator
        // frames.
        if (other.GetComponent<Food>() == food)
        {
            food = null;
            sa.SetCallback(3, EndEatAnim);
        }
    }

    void Shut()
    {

    }

    /// <summary>
    /// Only records the index; Update and EndEatAnim use it to set sr.sprite directly.
    /// </summary>
    public void SetSprite(int s)
    {
        currFrame = s;
    }
}
