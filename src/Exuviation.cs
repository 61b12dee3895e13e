/*
 * Lets the player drag the duck's current skin off. Mouse down records a start point, and moving
 * more than 0.1 units spawns a paint sprite, switches the duck to the default skin and lifts the
 * paint onto the UI layer. Releasing it more than 1 unit from the start makes the duck exuviate
 * with a cloud effect, and a shorter drop puts the stored skin back. A tap with no drag shows the
 * duck's thought, and OnDestroy undoes a drag that is still in progress.
 */
using UnityEngine;

public class Exuviation : MonoBehaviour
{
    public SpriteRenderer    paintPref;
    public Sprite            defaultSkin;
    private Sprite           storedSkin;

    protected Vector3        deltaPos;
    protected bool           dragging;
    protected bool           pointerDown;
    protected SpriteRenderer paint;

    private Vector3          startPos;

    private SpriteRenderer   sr;
    private int              storedSortingLayer;
    private int              storedSortingOrder;
    private int              storedLayer;

	// Use this for initialization
	void Start ()
    {

	}

    public virtual void OnMouseDown()
    {
        // A duck already wearing the default skin has nothing to shed, so the press is not
        // recorded.
        if (Duck.Instance().skin == defaultSkin)
        {
            return;
        }

        deltaPos =
            Camera.main.WorldToScreenPoint(Vector3.zero) - Input.mousePosition;
        // Only the z of the offset is kept: the screen depth of the world origin, so
        // ScreenToWorldPoint puts the mouse on the plane of the origin.
        deltaPos.x = 0;
        deltaPos.y = 0;

        startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition + deltaPos);

        pointerDown = true;
    }

    public virtual void OnMouseDrag()
    {
        if (!pointerDown)
        {
            return;
        }

        // The 0.1 unit threshold tells a tap from a drag; if dragStart is refused, the check runs
        // again on the next drag event.
        if (!dragging && Vector3.Distance(startPos, Camera.main.ScreenToWorldPoint(Input.mousePosition + deltaPos)) > 0.1f )
        {
            if ( !GameAction.Allowed( GameAction.Type.dragStart ) )
            {
                return;
            }

            paint = Instantiate(paintPref);

            storedSkin = Duck.Instance().skin;
            Duck.Instance().ApplySkin( defaultSkin );

            dragging = true;

            sr = paint;
            if (sr != null)
            {
                // The paint's own sorting layer, order and object layer are saved so they can be
                // restored on release, while UI with order 1000 draws it on top during the drag.
                storedSortingLayer = sr.sortingLayerID;
                storedSortingOrder = sr.sortingOrder;
                storedLayer = sr.gameObject.layer;
                sr.sortingLayerName = "UI";
                sr.sortingOrder = 1000;

                sr.gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }


        if (paint != null)
        {
            paint.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + deltaPos);
        }
    }

    public virtual void OnMouseUp()
    {
        pointerDown = false;
        if (!dragging)
        {
            Duck.Instance().ShowThink(true);
            return;
        }

        if ( sr != null )
        {
            sr.sortingLayerID = storedSortingLayer;
            sr.sortingOrder = storedSortingOrder;
            sr.gameObject.layer = storedLayer;
        }

        // Only a drop more than 1 unit from the start counts as shedding; anything closer restores
        // the stored skin.
        if (Vector3.Distance(paint.transform.position, startPos) > 1)
        {
            Duck.Instance().Exuviate();
            Destroy(paint.gameObject);
            // Destroy takes effect at the end of the frame, so the paint's position can still be
            // read here.
            GameController.Instance().Clouds(paint.transform.position);
        }
        else
        {
            Duck.Instance().ApplySkin(storedSkin);
            Destroy(paint.gameObject);
        }

        dragging = false;
    }

    private void OnDestroy()
    {
        if (dragging)
        {
            Duck.Instance().ApplySkin(storedSkin);
            Destroy(paint.gameObject);
        }
    }
}
