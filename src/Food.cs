/*
 * Extends DragNDrop with eating state. canEat is cleared when the pointer presses the item and set
 * again on release. When the drag spawns a copy (createCopy), the copy gets the flag instead.
 * Trigger enter and exit keep a list of the Mouth components currently overlapping, so InTheMouth
 * tells whether any mouth touches the food. Eaten fires the onEat event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Food.
/// </summary>
public class Food : DragNDrop
{
    public UnityEvent onEat;

    List<Mouth> mouthes = new List<Mouth>();
    public int type;

    public bool canEat;

    [HideInInspector]
    public bool farFromMouth;

    public Sprite icon;
    public int price = 2;

    void Start() {
        // The drag-start action is tagged dragFood so the base drag logic can report it.
        actionDragStart = new GameAction(GameAction.Type.dragFood);
    }

    public override void OnMouseDown()
    {
        canEat = false;
        base.OnMouseDown();
    }

    public override void OnMouseUp()
    {
        if (createCopy)
        {
            // With createCopy the released object is the copy, so the copy becomes edible while
            // this source stays as it was.
            copy.GetComponent<Food>().canEat = true;
        }
        else
        {
            canEat = true;
        }
        base.OnMouseUp();
    }

    public void Eaten()
    {
        if (onEat != null)
        {
            onEat.Invoke();
        }
    }

    public void SetColor(Color c)
    {
        GetComponent<SpriteRenderer>().color = c; 
    }

    void OnTriggerEnter2D(Collider2D other) {

        Mouth mouth = other.GetComponent<Mouth>();

        if (mouth == null)
        {
            return;
        }

        // The Contains check keeps each mouth listed once, so a single exit removes it fully.
        if (!mouthes.Contains(mouth))
        {
            mouthes.Add(mouth);
        }

    }

    void OnTriggerExit2D(Collider2D other) {

        Mouth mouth = other.GetComponent<Mouth>();

        if (mouth == null)
        {
            return;
        }

        if (mouthes.Contains(mouth))
        {
            mouthes.Remove(mouth);
        }
    }

    public bool InTheMouth()
    {
        return mouthes.Count > 0;
    }

}
