/*
 * Drives a cup Animator with three mutually exclusive triggers, and each method clears the other
 * two first so a stale pending trigger cannot fire after the new one.
 */
using UnityEngine;

public class Cup : MonoBehaviour
{
    public Animator cup;

    public void Open()
    {
        cup.ResetTrigger("Close");
        cup.ResetTrigger("Stand");
        cup.SetTrigger("Open");
    }

    public void Stand()
    {
        cup.ResetTrigger("Close");
        cup.ResetTrigger("Open");
        cup.SetTrigger("Stand");
    }

    public void Close()
    {
        cup.ResetTrigger("Open");
        cup.ResetTrigger("Stand");
        cup.SetTrigger("Close");
    }
}
