/*
 * Hangs a spider on a SpringJoint2D anchored at y = 8 directly above where it was released. Each
 * physics step shortens the joint, pulling the spider up. At 0.5 units or less it raises
 * spiderFled and is destroyed. OnBeginDrag shows the drag frames, hides the cobweb, and makes the
 * body kinematic with the joint off. OnDrop reverses this and re-anchors the joint. LateUpdate
 * shows the cobweb and marks the Food far from the mouth while the spider is not held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spider.
/// </summary>
public class Spider : MonoBehaviour
{
    public List<Sprite> dragSprites = new List<Sprite>();
    public List<Sprite> moveSprites = new List<Sprite>();

    SpriteAnimator sa;
    SpriteRenderer sr;

    bool drag;

    public SpringJoint2D joint;
    public Rigidbody2D rb;
    public GameObject cobweb;

    float distance;

    Collider2D col;
    Food food;

    void Start()
    {
        sa = GetComponent<SpriteAnimator>();
        if (sa != null)
        {
            sa.synchronized = false;
        }

        sr = GetComponent<SpriteRenderer>();
        col = GetComponent<Collider2D>();

        food = GetComponent<Food>();

        if (!drag)
        {
            OnDrop();    
        }
    }

    void FixedUpdate()
    {
        if (drag)
        {
            return;
        }

        // The integer overload excludes 7, so r is 1 to 6. With a 0.02 fixed step the joint
        // shrinks by 0.02 down to about 0.0033 per step.
        int r = UnityEngine.Random.Range(1, 7);

        joint.distance -= Time.deltaTime / r;

        if (joint.distance <= 0.5f)
        {
            GameAction.TriggerAction(GameAction.Type.spiderFled);
            Destroy(gameObject);
            // Destroy waits for the frame's end; further physics steps this frame skip it.
            enabled = false;
        }
        
    }

    void LateUpdate()
    {
        if (drag)
        {
            return;
        }

        cobweb.SetActive(true);

        food.farFromMouth = true;
    }

    public void OnBeginDrag()
    {
        if (col != null)
        {
            food.farFromMouth = false;
            // Switching the collider off and on makes current trigger contacts be detected again
            // when the drag begins.
            col.enabled = false;
            col.enabled = true;
        }
        
        if (sa != null)
        {
            sa.sprites.Clear();
            for (int i = 0; i < dragSprites.Count; i++)
            {
                sa.sprites.Add(dragSprites[i]);
            }
            sr.sprite = sa.sprites[0];
        }

        drag = true;
        joint.enabled = false;
        // Kinematic, so neither gravity nor the spring moves the spider while it is carried.
        rb.isKinematic = true;

        cobweb.SetActive(false);
    }

    public void OnDrop()
    {
        if (sa != null)
        {
            sa.sprites.Clear();
            for (int i = 0; i < moveSprites.Count; i++)
            {
                sa.sprites.Add(moveSprites[i]);
            }
            sr.sprite = sa.sprites[0];
        }

        drag = false;

        rb.isKinematic = false;
        joint.enabled = true;

        // Example: a release at (1, 2) anchors at (1, 8) with distance 6, so the spring starts at
        // its rest length and the spider climbs 5.5 units before fleeing.
        joint.connectedAnchor = new Vector2(gameObject.transform.position.x, 8);
        joint.distance = Vector2.Distance(joint.connectedAnchor, transform.position);

        cobweb.SetActive(true);
    }

}
