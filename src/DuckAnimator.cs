/*
 * Runs one DuckAnimation at a time on the attached Duck: Play stops any current one and starts the
 * new coroutine and its sound, and the finish callback gets true when the animation ends by itself
 * or false when Stop cuts it off.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Duck))]
public class DuckAnimator : MonoBehaviour
{
    public string path;

    private Duck duck;

    private Coroutine currAnimationCor;
    private DuckAnimation currAnimation;

    private Action<bool> onAnimationFinished;

    void Start()
    {
        duck = GetComponent<Duck>();
    }

    public void Play(DuckAnimation anim, int repeats, Action<bool> onFinish = null)
    {
        Stop();

        // Assigned before the coroutine starts, because with zero repeats it finishes at once and
        // calls AnimationFinished.
        onAnimationFinished = onFinish;
        currAnimationCor = StartCoroutine(anim.Play(duck, repeats, AnimationFinished));

        currAnimation = anim;
        if (currAnimation != null)
            AudioPlayer.Instance().Play(currAnimation.sfx, currAnimation.repeat, false, currAnimation.mult);
    }

    void AnimationFinished()
    {
        if (onAnimationFinished != null)
            onAnimationFinished.Invoke(true);

        if (currAnimation != null)
            AudioPlayer.Instance().Stop(currAnimation.sfx);

        // Clearing all three fields keeps a later Stop from invoking the callback a second time.
        currAnimationCor = null;
        currAnimation = null;
        onAnimationFinished = null;
    }

    public bool IsCurrentAnimation(DuckAnimation anim)
    {
        if (anim == null || currAnimation != anim)
            return false;

        return true;
    }

    public void Stop()
    {
        if (currAnimationCor != null)
            StopCoroutine(currAnimationCor);

        if (onAnimationFinished != null)
            onAnimationFinished.Invoke(false);

        if (currAnimation != null)
            AudioPlayer.Instance().Stop(currAnimation.sfx);

        currAnimationCor = null;
        currAnimation = null;
        onAnimationFinished = null;
    }

    public void Play(DuckAnimation anim)
    {
        // Loops until stopped, with no callback.
        Play(anim, -1, null);
    }
}
