/*
 * Flies a flying insect between random points. A coroutine started in Start picks a new target
 * every 0.7 to 2.5 seconds, within x from -2 to 2 and y from 2 to 4.5, and mirrors the sprite to
 * face it. Update moves the insect straight toward that target at speed. While the insect is held,
 * Update and LateUpdate do nothing, but the coroutine keeps choosing targets. After release the
 * insect flies to the latest one, and LateUpdate marks its Food as far from the mouth every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dragonfly.
/// </summary>
public class Dragonfly : MonoBehaviour
{
    public List<Sprite> dragSprites = new List<Sprite>();
    public List<Sprite> moveSprites = new List<Sprite>();

    SpriteAnimator sa;
    SpriteRenderer sr;

    bool drag;

    /// <summary>
    /// Keeps the insect's own z, so movement stays in its depth plane.
    /// </summary>
    Vector3 targetPos;

    public float speed;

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

        StartCoroutine(SelectTargerPos());

        col = GetComponent<Collider2D>();

        food = GetComponent<Food>();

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

        Vector3 dir = targetPos - transform.position;
        float distance = dir.magnitude;

        // Within 0.1 units it stops and hovers until the coroutine picks the next point.
        if (distance <= 0.1f) {
            return;
        }

        dir.Normalize();
        // Example: with speed 2 and dt 0.02 it moves 0.04 units per frame along the normalized
        // direction, in world space regardless of its rotation.
        transform.Translate(dir * speed * Time.deltaTime, Space.World);
    }

    void LateUpdate()
    {
        if (drag)
        {
            return;
        }

        food.farFromMouth = true;
    }

    IEnumerator SelectTargerPos()
    {
        while (true)
        {
            targetPos = new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(2f, 4.5f), transform.position.z);
            // Target to the right mirrors the sprite, to the left unmirrors it, and an equal x
            // leaves the facing as it was.
            if (targetPos.x > transform.position.x)
            {
                sr.flipX = true;
            }
            if (targetPos.x < transform.position.x)
            {
                sr.flipX = false;
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 2.5f));
        }
    }

    public void OnBeginDrag()
    {
        if (col != null)
        {
            food.farFromMouth = false;
            // Switching the collider off and on makes the physics engine drop and re-detect its
            // current trigger contacts as the drag begins.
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
            // Shows the first drag frame at once.
            sr.sprite = sa.sprites[0];
        }

        drag = true;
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
    }

}
