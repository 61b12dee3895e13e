/*
 * When AnimEnd is called, it spawns one pooPref at a fixed world position and deactivates this
 * object.
 */
using UnityEngine;

public class PooAnim : MonoBehaviour
{
    public GameObject pooPref;

    public void AnimEnd()
    {
        Instantiate(pooPref, new Vector2(-2.449f, -1.483f), Quaternion.identity);
        gameObject.SetActive(false);
    }
}
