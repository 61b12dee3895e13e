/*
 * Reports a food item to the game-action system. The first Dropped call raises foodAppear, and
 * later calls are skipped. The call is also skipped while a Mouth trigger overlaps the food.
 * Disabling the object raises foodDesappear, but only if foodAppear was raised earlier, so the two
 * events stay paired.
 */
using System;
using UnityEngine;

/// <summary>
/// Food on field.
/// </summary>
public class FoodOnField : MonoBehaviour
{
    Food food;
    bool onField;
    bool nearMouth;

    void Start() {
        food = GetComponent<Food>();
    }

    public void Dropped() {

        if (nearMouth) {
            return;
        }

        if (!onField) {
            GameAction.TriggerAction(GameAction.Type.foodAppear, food);
            onField = true;
        }
    }

    void OnDisable()
    {
        if (onField)
        {
            GameAction.TriggerAction(GameAction.Type.foodDesappear, food);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.GetComponent<Mouth>() == null)
        {
            return;
        }

        nearMouth = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {

        if (other.GetComponent<Mouth>() == null)
        {
            return;
        }

        nearMouth = false;
    }


}
