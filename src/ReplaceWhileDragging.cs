/*
 * During a drag, a temporary dress instance is placed on the duck and destroyed on drop, while
 * DressUp applies the dress itself. OnDrop relies on OnBeginDrag having stored the instance first.
 */
using UnityEngine;

public class ReplaceWhileDragging : MonoBehaviour
{
    public Dress dress;
    Dress dressInst;

    public void OnBeginDrag()
    {
        dressInst = Duck.Instance().PlaceDress(dress);
    }

    public void OnDrop()
    {
        Destroy(dressInst.gameObject);
    }

    public void DressUp()
    {
        Duck.Instance().DressUp(dress, false);
    }
}
