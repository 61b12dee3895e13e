/*
 * A piece of clothing for the duck: Duck clones it with Create, parents it under a slot and calls
 * Apply to pose it, and a drag that ends too far from that pose pulls it off through Duck.Undress.
 */
using UnityEngine;

public class Dress : MonoBehaviour {
    public Slot.Type slotType;
    public Vector3 position;
    public Vector3 rotation;
    protected MaskedSprite ms;
    protected Sprite currSkin;
    protected bool onDuck;
    public Sprite icon;
    public UnityEngine.Events.UnityEvent onApply;
    public UnityEngine.Events.UnityEvent onPullOff;

    [HideInInspector]
    public Dress prefab;

    protected bool inited;

    void Start()
    {
        if (!inited)
            Init();
    }

    /// <summary>
    /// Position and rotation are local, so they place the item relative to the slot it was parented
    /// under; onDuck lets later drops count as pulling it off.
    /// </summary>
    public virtual void Apply(bool clouds)
    {
        if (!inited)
            Init();

        transform.localPosition = position;
        transform.localRotation = Quaternion.Euler(rotation);
        onDuck = true;
        if (clouds)
            GameController.Instance().Clouds(transform.position);

        if (onApply != null)
            onApply.Invoke();
    }

    protected void Init()
    {
        ms = GetComponent<MaskedSprite>();
        inited = true;
    }

    public void OnBeginDrag()
    {

    }

    public void OnDrop()
    {
        if (onDuck)
        {
            // A drop within 0.5 units of the resting pose snaps back: 0.3 away stays on, 0.8 away
            // is removed.
            if (Vector3.Distance(position, transform.localPosition) < .5f)
            {
                transform.localPosition = position;
                return;
            }
            Duck.Instance().Undress(this);
            GameController.Instance().Clouds(transform.position);

            if (onPullOff != null)
                onPullOff.Invoke();
        }
    }

    public void ApplySkin(Sprite skin)
    {
        if (ms != null && skin != currSkin)
        {
            ms.SetSkin(skin, null);
            currSkin = skin;
        }
    }

    public static Dress Create(Dress prefab)
    {
        Dress temp = Instantiate<Dress>(prefab);
        // Keeping the source prefab lets Duck compare worn instances against prefabs.
        temp.prefab = prefab;
        return temp;
    }

    public void ShowThink()
    {
        Duck.Instance().ShowThink(true);
    }
}
