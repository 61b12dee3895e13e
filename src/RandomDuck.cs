/*
 * Shows a random duck sprite at start, and each Change steps to the next sprite, wrapping around
 * at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomDuck : MonoBehaviour
{
    public Image duck;
    public Sprite[] ducks;

    int currDuck = -1;

    void Start()
    {
        if (duck != null && ducks.Length > 0)
        {
            currDuck = Random.Range(0, ducks.Length);
            duck.sprite = ducks[currDuck];
        }
    }

    public void Change()
    {
        // Starting from the unset value -1, the first step lands on index 0.
        currDuck = (currDuck + 1) % ducks.Length;
        duck.sprite = ducks[currDuck];
    }
}
