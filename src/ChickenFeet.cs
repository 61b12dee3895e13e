/*
 * Enabling stores 1 under the mutation's name, applies both child mutations to the duck and
 * redresses it; disabling stores 0 and disables both children.
 */
using UnityEngine;

public class ChickenFeet : Mutation
{
    public override void Enable(bool init)
    {
        PlayerPrefs.SetInt(name, 1);
        Duck.Instance().ApplyMutation(chickenFoot1, init);
        Duck.Instance().ApplyMutation(chickenFoot2, init);
        Duck.Instance().DressUp();
    }

    public override void Disable(bool init)
    {
        PlayerPrefs.SetInt(name, 0);
        chickenFoot1.Disable(init);
        chickenFoot2.Disable(init);
    }

    public Mutation chickenFoot1;
    public Mutation chickenFoot2;
}
