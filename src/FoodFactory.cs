using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Food factory.
/// </summary>
public class FoodFactory : MonoBehaviour
{
    /// <summary>
    /// Prefab copied for each drag; its type is also the parameter of the drag-start action.
    /// </summary>
    public Food foodPrefab;
    public SpriteRenderer icon;
    public bool opened;
    public bool active = true;

    /// <summary>
    /// This is the screen-space offset from the pointer to the factory at the press, so the carried
    /// item keeps the grip point. Input.mousePosition has z 0, so its z holds the factory's camera
    /// depth, which ScreenToWorldPoint later needs.
    /// </summary>
    Vector3 deltaPos;
    bool dragging;
    bool pointerDown;
    Food inst;
    SpriteRenderer sr;

    int storedSortingLayer;
    int storedSortingOrder;
    int storedLayer;

    GameAction dragFoodStart = new GameAction(GameAction.Type.dragFood);
    GameAction letFoodGo = new GameAction(GameAction.Type.letFoodGo);

    void Start() {
        dragFoodStart.parameters = new List<object>();
        dragFoodStart.parameters.Add(foodPrefab.type);
    }

    /// <summary>
    /// A press only arms the drag when the dragFood action for this food type is allowed; otherwise
    /// pointerDown stays false and the drag does nothing.
    /// </summary>
    void OnMouseDown() {

        if (!dragFoodStart.Allowed()) {
            Debug.Log("Not allowed " + dragFoodStart + " " + dragFoodStart.parameters);
            return;
        }

        deltaPos = Camera.main.WorldToScreenPoint(transform.position) - Input.mousePosition;
        pointerDown = true;

    }

    void OnMouseDrag() {

        if (!pointerDown) {
            return;
        }

        if (!dragging) {

            // The item is spawned on the first drag frame after an armed press, so a click without
            // movement creates nothing.
            inst = Instantiate(foodPrefab, transform.position, Quaternion.identity);
            inst.transform.SetParent(null);
            inst.transform.SetAsLastSibling();

            sr = inst.GetComponent<SpriteRenderer>();
            if (sr != null) {
                // The original sorting layer, sorting order and object layer are saved here and
                // restored on release, while the item draws on the UI layer at order 1500.
                storedSortingLayer = sr.sortingLayerID;
                storedSortingOrder = sr.sortingOrder;
                storedLayer = sr.gameObject.layer;

                sr.sortingLayerName = "UI";
                sr.sortingOrder = 1500;
                sr.gameObject.layer = LayerMask.NameToLayer("UI");
            }



            if (inst.onBeginDrag != null) {
                inst.onBeginDrag.Invoke();
            }

            inst.canEat = false;

            inst.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            // Example: alpha 77/255 is about 0.3. An inactive factory also never moves the item
            // (see below), so the faded copy stays over the factory.
            if (!active)
            {
                inst.SetColor(new Color(1, 1, 1, 77f / 255f));
            }

            if (icon != null)
            {
                icon.enabled = false;
            }

            dragging = true;

        }

        if (active) {
            inst.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + deltaPos);
        }
    }
    void OnMouseUp() {

        pointerDown = false;

        if (!dragging)
        {
            return;
        }

        dragging = false;

        if (icon != null)
        {
            icon.enabled = true;
        }

        if (sr != null) {
            sr.sortingLayerID = storedSortingLayer;
            sr.sortingOrder = storedSortingOrder;
            sr.gameObject.layer = storedLayer;
        }

        // Example: with Ground.level at -1.5, any release below -1.7 discards the item. Otherwise
        // the item is kept if a mouth overlaps it or the letFoodGo action is allowed.
        if (inst.transform.position.y < Ground.level - 0.2f || 
          ( !inst.InTheMouth() && !letFoodGo.Allowed()) ) {
            Destroy(inst.gameObject);
        }
        else
        {
            inst.transform.localScale = new Vector3(1, 1, 1);

            if (inst.onDrop != null)
            {
                inst.onDrop.Invoke();
            }

            inst.canEat = true;

            // The price is spent only for items that are kept, not for discarded ones.
            GameController.Instance().SpendMoney(inst.price);
        }
    }
}
