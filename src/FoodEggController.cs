/*
 * At start, fills the egg's prefab list with the first three food entries, or with six, five or
 * four when the saved ant, dragon or flyLock flag is set, checked in that order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Food egg controller.
/// </summary>
public class FoodEggController : MonoBehaviour
{
    public Egg egg; 
    public List<Food> food;

    void Start () {
        
        int count = 3;

        if (PlayerPrefs.GetInt("ant", 0) == 1)
        {
            count = 6;
        }
        else if (PlayerPrefs.GetInt("dragon", 0) == 1)
        {
            count = 5;
        }
        else if (PlayerPrefs.GetInt("flyLock", 0) == 1)
        {
            count = 4;
        }

        egg.prefabs.Clear();

        for (int i = 0; i < count; i++)
        {
            egg.prefabs.Add(food[i].gameObject);
        }
    }
}
