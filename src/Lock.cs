/*
 * Switches a lock Animator between the Lock and Unlock triggers, clearing the opposite trigger so
 * only the latest request fires.
 */
using UnityEngine;

public class Lock : MonoBehaviour
{
    public Animator anim;

    public void Open()
    {
        anim.ResetTrigger("Lock");
        anim.SetTrigger("Unlock");
    }

    public void Close()
    {
        anim.ResetTrigger("Unlock");
        anim.SetTrigger("Lock");
    }
}
