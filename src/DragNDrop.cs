using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Drags its object with the pointer, or a copy of it when createCopy is set. actionDragStart
/// (dragStart unless a subclass sets another) must allow the drag; onBeginDrag and onDrop tell the
/// dragged object's parts.
/// </summary>
public class DragNDrop : MonoBehaviour
{
    public bool createCopy;
    public UnityEvent onBeginDrag;
    public UnityEvent onDrop;

    [HideInInspector]
    public GameObject copy;

    protected GameAction actionDragStart = new GameAction(GameAction.Type.dragStart);
    protected Vector3 deltaPos;
    protected bool dragging;

    public virtual void OnMouseDown()
    {
        if (actionDragStart != null && !actionDragStart.Allowed())
        {
            return;
        }

        if (createCopy)
        {
            copy = Instantiate(gameObject, transform.position, transform.rotation);
        }

        DragNDrop dragged = Dragged();
        // Keeps the grab offset, so the object does not jump under the pointer.
        deltaPos = dragged.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        dragging = true;

        if (actionDragStart != null)
        {
            actionDragStart.Executed();
        }

        if (dragged.onBeginDrag != null)
        {
            dragged.onBeginDrag.Invoke();
        }
    }

    public virtual void OnMouseDrag()
    {
        if (!dragging)
        {
            return;
        }

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + deltaPos;
        pos.z = Dragged().transform.position.z;
        Dragged().transform.position = pos;
    }

    public virtual void OnMouseUp()
    {
        if (!dragging)
        {
            return;
        }

        dragging = false;

        DragNDrop dragged = Dragged();
        if (dragged.onDrop != null)
        {
            dragged.onDrop.Invoke();
        }
    }

    /// <summary>
    /// The copy when one is made, else this object.
    /// </summary>
    DragNDrop Dragged()
    {
        return createCopy && copy != null ? copy.GetComponent<DragNDrop>() : this;
    }
}
