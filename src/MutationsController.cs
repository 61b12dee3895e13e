/*
 * Holds the known mutations. Initialize subscribes to mutationApplied and reapplies, as an init
 * call, each mutation whose PlayerPrefs flag is 1; DropAll sets every flag to 0 without touching
 * the duck, and GetMutation returns the first mutation with a matching name or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class MutationsController : MonoSingleton<MutationsController>
{
    [SerializeField]
    private List<Mutation> mutations;

    public void Initialize()
    {
        GameAction.AddListener(GameAction.Type.mutationApplied, OnMutationApplied);
        for (int i = 0; i < mutations.Count; i++)
        {
            if (PlayerPrefs.GetInt(mutations[i].name, 0) == 1)
            {
                Duck.Instance().ApplyMutation(mutations[i], true, true);

            }
        }
    }

    public void DropAll()
    {
        for (int i = 0; i < mutations.Count; i++)
        {
            PlayerPrefs.SetInt(mutations[i].name, 0);
        }
    }

    void OnMutationApplied(List<object> parameters)
    {

    }

    public Mutation GetMutation(string name)
    {
        for (int i = 0; i < mutations.Count; i++)
        {
            if (mutations[i].name == name)
            {
                return mutations[i];
            }
        }
        return null;
    }
}
