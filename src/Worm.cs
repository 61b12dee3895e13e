/*
 * Runs the ground-critter cycle. A worm not held falls with gravity 4 to Ground.level, snaps
 * there, loads the walk frames and crawls left at 0.5 units per second. It is destroyed past x =
 * -6 or below y = -10. The worm also switches its animator's synchronized flag: on while held,
 * with the drag frames, and off again when it lands and walks. OnDrop picks landing or falling
 * from the release height.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Worm.
/// </summary>
public class Worm : MonoBehaviour
{
    public List<Sprite> dragSprites = new List<Sprite>();
    public List<Sprite> moveSprites = new List<Sprite>();

    SpriteAnimator sa;
    SpriteRenderer sr;

    bool drag;
    bool move;
    float velocity;
    bool fall;

    void Start()
    {
        sa = GetComponent<SpriteAnimator>();
        if (sa != null)
        {
            sa.synchronized = false;
        }

        sr = GetComponent<SpriteRenderer>();


        // If a drag began before Start, the worm stays held; otherwise it settles as if just
        // dropped.
        if (!drag)
        {
            OnDrop();    
        }
    }

    void Update()
    {
        if (drag)
        {
            return;
        }

        Vector3 pos = transform.position;

        // Landing is the first frame at or below Ground.level with fall unset; until then move
        // stays false.
        if (pos.y > Ground.level || fall)
        {
            move = false;
        }
        else
        {
            if (!move)
            {
                move = true;

                pos.y = Ground.level;
                transform.position = pos;

                if (sa != null)
                {
                    sa.sprites.Clear();
                    for (int i = 0; i < moveSprites.Count; i++)
                    {
                        sa.sprites.Add(moveSprites[i]);
                    }
                    sr.sprite = sa.sprites[0];
                    // The flag goes back off here, undoing the change made in OnBeginDrag.
                    sa.synchronized = false;
                }
            }
        }

        if (move && !fall) {
            pos.x -= 0.5f * Time.deltaTime;
            transform.position = pos;
        }
        else
        {
            // Example: with dt = 0.02 and velocity 0, y drops by 0.0008 and velocity becomes
            // -0.08.
            pos.y += velocity * Time.deltaTime - 4 * Time.deltaTime * Time.deltaTime / 2;
            velocity -= 4 * Time.deltaTime;
            transform.position = pos;

        }

        // A worm falling through the ground keeps its x, so the y limit of -10 is what removes it.
        if (pos.x < -6 || pos.y < -10)
        {
            Destroy(gameObject);
        }
    }

    public void OnBeginDrag()
    {
        if (sa != null)
        {
            sa.sprites.Clear();
            for (int i = 0; i < dragSprites.Count; i++)
            {
                sa.sprites.Add(dragSprites[i]);
            }
            sr.sprite = sa.sprites[0];
            sa.synchronized = true;
        }

        // Each drop starts from rest, so speed from an earlier fall does not carry over.
        velocity = 0;
        drag = true;
    }

    public void OnDrop()
    {
        drag = false;
        move = false;

        // With Ground.level at -1.5, a release below -1.6 sets fall and the worm drops past the
        // ground.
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
