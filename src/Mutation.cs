/*
 * Maps dresses through two parallel lists and stores an on/off flag in PlayerPrefs under name.
 * GetMutation returns the mutations entry at the original's index, or the original itself when it
 * is not listed or has no counterpart.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mutation : MonoBehaviour
{
    public Slot.Type slotType;
    [SerializeField]
    protected List<Dress> originals;
    [SerializeField]
    protected List<Dress> mutations;
    /// <summary>
    /// This field hides the inherited Object.name, so it is the PlayerPrefs key, not the
    /// GameObject's name.
    /// </summary>
    public string name;

    public Dress GetMutation(Dress original)
    {
        int i = originals.IndexOf(original);
        if (i >= 0 && i < mutations.Count)
        {
            return mutations[i];
        }
        return original;
    }

    public virtual void Enable(bool init)
    {
        PlayerPrefs.SetInt(name, 1);
    }

    public virtual void Disable(bool init)
    {
        PlayerPrefs.SetInt(name, 0);
    }
}
