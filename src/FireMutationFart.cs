/*
 * Points the InflateController's fart and poo objects at the mutated variants on Enable and back
 * to the regular ones on Disable; no PlayerPrefs flag is written.
 */
using UnityEngine;

public class FireMutationFart : Mutation
{
    public InflateController controller;
    public GameObject regularFart;
    public GameObject mutatedFart;
    public GameObject regularPoo;
    public GameObject mutatedPoo;
    public override void Enable(bool init)
    {
        controller.farter = mutatedFart;
        controller.pooAnim = mutatedPoo;
    }

    public override void Disable(bool init)
    {
        controller.farter = regularFart;
        controller.pooAnim = regularPoo;
    }
}
