/*
 * Swaps the BoomController between two sets of animation states and two boom sounds, mutated on
 * Enable and regular on Disable; unlike the base Mutation, neither method writes a PlayerPrefs
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireMutationBoom : Mutation
{
    public BoomController controller;
    public List<DuckAnimState> regular;
    public List<DuckAnimState> mutated;
    public AudioClip regularBoomSound;
    public AudioClip mutatedBoomSound;

    public override void Enable(bool init)
    {
        // The controller's list is cleared and refilled in place rather than replaced, so it keeps
        // the same list object.
        controller.states.Clear();
        for (int i = 0; i < mutated.Count; i++)
        {
            controller.states.Add(mutated[i]);
        }
        controller.boomSound = mutatedBoomSound;
    }

    public override void Disable(bool init)
    {
        controller.states.Clear();
        for (int i = 0; i < regular.Count; i++)
        {
            controller.states.Add(regular[i]);
        }
        controller.boomSound = regularBoomSound;
    }
}
