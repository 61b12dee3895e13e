/*
 * Replaces the PooHat's two hat dresses with their fire variants on Enable and restores the plain
 * poo and king poo hats on Disable.
 */
using UnityEngine;

public class FirePooHat : Mutation
{
    public PooHat hat;
    public Dress pooHat;
    public Dress kingPooHat;
    public Dress firePooHat;
    public Dress fireKingPooHat;
    public override void Enable(bool init)
    {
        hat.pooHat = firePooHat;
        hat.kingPooHat = fireKingPooHat;
    }

    public override void Disable(bool init)
    {
        hat.pooHat = pooHat;
        hat.kingPooHat = kingPooHat;
    }
}
