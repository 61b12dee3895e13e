/*
 * Lets a dropping fall with gravity 4 until y reaches -1.483, where it rests; while it is held
 * nothing moves. OnDrop starts a fall past the rest line when the release is more than 0.1 below
 * Ground.level. Once falling, it is destroyed below y = -10 or left of x = -6.
 */
using UnityEngine;


/// <summary>
/// Poo.
/// </summary>
public class Poo : MonoBehaviour
{
    bool drag;
    float velocity;
    bool fall;

    void Start() {
        
    }

    void Update()
    {
        if (drag)
        {
            return;
        }

        Vector3 pos = transform.position;

        // The rest height here is the fixed -1.483, while the fall check in OnDrop uses
        // Ground.level.
        if (pos.y > -1.483f || fall) {
            pos.y += velocity * Time.deltaTime - 4 * Time.deltaTime * Time.deltaTime / 2;
            velocity -= 4 * Time.deltaTime;
            transform.position = pos;
        }
        else
        {
            pos.y = -1.483f;
            transform.position = pos;
            
        }

        if (pos.x < -6 || pos.y < -10)
        {
            Destroy(gameObject);
        }
    }

    public void OnBeginDrag()
    {
        velocity = 0;
        drag = true;
    }

    public void OnDrop()
    {
        drag = false;

        if (transform.position.y < Ground.level - 0.1f)
        {
            fall = true;
        } 
        else
        {
            fall = false;
        }
    }


}
