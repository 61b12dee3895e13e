/*
 * Holds the food list and returns a food by its list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllFoods : MonoSingleton<AllFoods> {
    public List<Food> foods;
    
    public Food GetFood(int type)
    {
        return foods[type];
    }
}
