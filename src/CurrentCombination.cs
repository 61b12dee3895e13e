/*
 * Singleton that shows the ingredient sprites of the combination being built; Clear puts the dot
 * sprite back in every slot.
 */
using UnityEngine;

public class CurrentCombination : MonoSingleton<CurrentCombination> {
    public SpriteRenderer[] ingredients;
    public Sprite dot;

    void Start()
    {

    }

    public void SetIngredient(int i, Sprite s)
    {
        if (i < 0 || i >= ingredients.Length) return;
        ingredients[i].sprite = s;
    }

    public void Clear()
    {
        for (int i = 0; i < ingredients.Length; i++)
        {
            ingredients[i].sprite = dot;
        }
    }
}
