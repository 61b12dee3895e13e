/*
 * Fires the inspector-assigned onAnimEnd UnityEvent when AnimEnd is called, skipping a null event.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnAnimEnd : MonoBehaviour
{
    public UnityEvent onAnimEnd;

    public void AnimEnd()
    {
        if (onAnimEnd != null)
        {
            onAnimEnd.Invoke();
        }
    }
}
