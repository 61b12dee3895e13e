/*
 * Groups mutations: Enable stores 1 under its name, applies each entry of mutationsList to the
 * duck and then redresses it once; Disable stores 0 and disables each entry.
 */
using UnityEngine;

public class FireEggMutation : Mutation
{
    public Mutation[] mutationsList;
    public override void Enable(bool init)
    {
        PlayerPrefs.SetInt(name, 1);
        for (int i = 0; i < mutationsList.Length; i++)
        {
            Duck.Instance().ApplyMutation(mutationsList[i], init);
        }
        Duck.Instance().DressUp();
    }

    public override void Disable(bool init)
    {
        PlayerPrefs.SetInt(name, 0);
        for (int i = 0; i < mutationsList.Length; i++)
        {
            mutationsList[i].Disable(init);
        }
    }
}
