/*
 * Plays a list of frames as a coroutine: each frame is applied to the Duck and then held for speed
 * / mult seconds while the duck slot's transform is interpolated toward the next frame that moves
 * it. FindNextFrame and FindPrevFrame locate frames that contain a slot, and FindSmoothers builds
 * the interpolation only when the current frame itself holds the duck slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuckAnimation : MonoBehaviour
{
    public List<DuckAnimFrame> frames;
    public float speed;
    public float mult = 1;
    public AudioClip sfx;
    public bool repeat;

    List<Smoother> smoothers = new List<Smoother>();

    /// <summary>
    /// repeats counts full passes over the frames; a negative value loops until the coroutine is
    /// stopped, and 0 runs no pass and calls onFinsh at once.
    /// </summary>
    public IEnumerator Play(Duck duck, int repeats, Action onFinsh = null)
    {
        if (duck == null || frames == null || frames.Count < 1)
            yield break;

        // The floor keeps the hold time above zero so frames take real time.
        if (speed < 0.001f)
            speed = 0.001f;

        while (repeats != 0)
        {
            float frameTimer = 0;
            for (int i = 0; i < frames.Count; i++)
            {
                DuckAnimFrame frame = frames[i];

                duck.ApplyAnimationFrame(frame);
                FindSmoothers(i);

                while (frameTimer < speed / mult)
                {
                    for (int j = 0; j < smoothers.Count; j++)
                    {
                        smoothers[j].Smooth(frameTimer);
                    }
                    yield return null;
                    frameTimer += Time.deltaTime;
                }
                // Overshoot carries into the next frame's timer: with a 0.1 s hold and 0.03 s
                // steps the timer reaches 0.12, so the next frame starts at 0.02; each new pass
                // starts from 0.
                frameTimer -= speed / mult;
            }
            // Only positive counts go down, which is what keeps negative values looping.
            if (repeats > 0)
                repeats--;
        }

        if (onFinsh != null)
            onFinsh();
    }

    void FindSmoothers(int frameInd)
    {
        // Smoothing happens only when this frame itself has a duck entry and a later frame has one
        // too; otherwise the list stays empty and the duck holds its pose.
        smoothers.Clear();

        int nextFrame = FindNextFrame(Slot.Type.duck, frameInd);
        int prevFrame = FindPrevFrame(Slot.Type.duck, frameInd);

        if (nextFrame <= frameInd || prevFrame != frameInd)
            return;

        DuckAnimFrame oldFrame = frames[prevFrame];
        DuckAnimFrame newFrame = frames[nextFrame];

        DuckSlotState oldState = null, newState = null;
        for (int i = 0; i < oldFrame.parameters.Count; i++)
        {
            if (oldFrame.parameters[i].slot == Slot.Type.duck)
                oldState = oldFrame.parameters[i];
        }
        for (int i = 0; i < newFrame.parameters.Count; i++)
        {
            if (newFrame.parameters[i].slot == Slot.Type.duck)
                newState = newFrame.parameters[i];
        }

        Smoother s = new Smoother();

        s.slot = Slot.Type.duck;
        s.p1 = oldState.position;
        s.r1 = Quaternion.Euler(oldState.rotation);
        s.s1 = oldState.scale;
        s.p2 = newState.position;
        s.r2 = Quaternion.Euler(newState.rotation);
        s.s2 = newState.scale;
        // Duration spans the frames between the two keys: with speed 0.2, mult 1 and keys at
        // frames 1 and 4, it is 0.6 s.
        s.time = speed * (nextFrame - prevFrame) / mult;

        // The target keeps the start height, so the vertical position does not change while
        // smoothing.
        s.p2.y = s.p1.y;

        smoothers.Add(s);
    }

    int FindNextFrame(Slot.Type slotType, int curr)
    {
        // Searches forward from the frame after curr, then falls back to searching backward from
        // curr itself; -1 means no frame has the slot.
        for (int i = curr + 1; i < frames.Count; i++)
        {
            for (int j = 0; j < frames[i].parameters.Count; j++)
            {
                if (frames[i].parameters[j].slot == slotType)
                    return i;
            }
        }

        for (int i = curr; i >= 0; i--)
        {
            // Skips any index past the end of the list.
            if (i > frames.Count - 1)
                continue;

            for (int j = 0; j < frames[i].parameters.Count; j++)
            {
                if (frames[i].parameters[j].slot == slotType)
                    return i;
            }
        }
        
        return -1;
    }

    int FindPrevFrame(Slot.Type slotType, int curr)
    {
        // Mirror of FindNextFrame: backward from curr inclusive, then forward.
        for (int i = curr; i >= 0; i--)
        {
            if (i > frames.Count - 1)
                continue;
            
            for (int j = 0; j < frames[i].parameters.Count; j++)
            {
                if (frames[i].parameters[j].slot == slotType)
                    return i;
            }
        }

        for (int i = curr + 1; i < frames.Count; i++)
        {
            for (int j = 0; j < frames[i].parameters.Count; j++)
            {
                if (frames[i].parameters[j].slot == slotType)
                    return i;
            }
        }

        return -1;
    }

    class Smoother
    {
        public Slot.Type slot;

        public Vector3 p1;
        public Vector3 p2;
        public Quaternion r1;
        public Quaternion r2;
        public Vector3 s1;
        public Vector3 s2;

        public float time;

        public void Smooth(float t)
        {
            // t is counted from the start of the current frame and divided by time; Lerp and Slerp
            // clamp the fraction to 0..1, and the result is handed to Duck.ApplyTransformForSlot.
            Vector3 p = Vector3.Lerp(p1, p2, t / time);
            Quaternion r = Quaternion.Slerp(r1, r2, t / time);
            Vector3 s = Vector3.Lerp(s1, s2, t / time);

            Duck.Instance().ApplyTransformForSlot(slot, p, r, s);
        }
    }
}
