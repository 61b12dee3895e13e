/*
 * Wraps a cupboard Animator with one method per trigger, and each method clears every pending
 * trigger first so only the newest request can fire.
 */
using UnityEngine;

public class Cupboard : MonoBehaviour
{
    public Animator anim;

    public void Come()
    {
        ResetTriggers(anim);
        anim.SetTrigger("Come");
    }

    public void StayClosed()
    {
        ResetTriggers(anim);
        anim.SetTrigger("StayClosed");
    }

    public void StayOpened()
    {
        ResetTriggers(anim);
        anim.SetTrigger("StayOpened");
    }

    public void Unlock()
    {
        ResetTriggers(anim);
        anim.SetTrigger("Unlock");
    }

    public void Open()
    {
        ResetTriggers(anim);
        anim.SetTrigger("Open");
    }

    public void Close()
    {
        ResetTriggers(anim);
        anim.SetTrigger("Close");
    }

    private void ResetTriggers(Animator anim)
    {
        // Walks all Animator parameters and resets the ones whose type reads Trigger, leaving
        // bool, float and int parameters untouched.
        for (int i = 0; i < anim.parameterCount; i++)
        {
            //Если параметр является триггером - сбрасываем его
            if (anim.parameters[i].type.ToString() == "Trigger")
                anim.ResetTrigger(anim.parameters[i].name);
        }
    }
}
