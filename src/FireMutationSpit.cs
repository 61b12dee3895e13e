/*
 * Switches the GameController's spit animation object between mutated and regular variants; unlike
 * the base Mutation, no PlayerPrefs flag is written.
 */
using UnityEngine;

public class FireMutationSpit : Mutation
{
    public GameController controller;
    public GameObject regularSpit;
    public GameObject mutatedSpit;
    public override void Enable(bool init)
    {
        controller.spitAnim = mutatedSpit;
    }

    public override void Disable(bool init)
    {
        controller.spitAnim = regularSpit;
    }
}
