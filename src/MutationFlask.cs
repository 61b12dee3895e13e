using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mutation flask.
/// </summary>
public class MutationFlask : MonoBehaviour
{
    bool drag;
    float velocity;

    public List<Mutation> mutations;
    bool fall;

    /// <summary>
    /// When true, one missing mutation is picked at random; when false, every listed mutation is
    /// applied.
    /// </summary>
    public bool oneOfThem = true;

    void Update()
    {
        if (drag)
        {
            return;
        }

        Vector3 pos = transform.position;

        // Example: with Ground.level -1.5, the rest line is -1.1, and anything above it or flagged
        // to fall keeps accelerating downward.
        if (pos.y > Ground.level + 0.4f  || fall) {
            pos.y += velocity * Time.deltaTime - 4 * Time.deltaTime * Time.deltaTime / 2;
            velocity -= 4 * Time.deltaTime;
            transform.position = pos;
        }
        else
        {
           pos.y = Ground.level + 0.4f;
            transform.position = pos;
            
        }

        // A flask that falls through the ground keeps its x, so it is removed once y passes -10.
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

        // A release more than 0.1 below the rest line (below -1.2 when Ground.level is -1.5) makes
        // the flask keep falling.
        if (transform.position.y < Ground.level + 0.4f - 0.1f)
        {
            fall = true;
        } 
        else
        {
            fall = false;
        }
    }

    public virtual void OnEat() {
        
        Debug.Log("Flask eaten");

        DefferedExecution.Instance().Execute(delegate { 
            if (oneOfThem)
            {
                // Starts at a random index and steps forward to the first mutation the duck lacks;
                // if it already has all of them, or the list is empty, none is applied.
                int i = UnityEngine.Random.Range(0, mutations.Count);
                int tries = 0;

                while (tries < mutations.Count && Duck.Instance().HaveMutation(mutations[i]))
                {
                    i = (i + 1) % mutations.Count;
                    tries++;
                }

                if (tries < mutations.Count)
                    Duck.Instance().ApplyMutation(mutations[i], false, true);
            } 
            else
            {
                // Applied in list order, including mutations the duck may already have.
                for (int i = 0; i < mutations.Count; i++)
                {
                    Duck.Instance().ApplyMutation(mutations[i], false, true);
                }
            }

            // Runs whether or not a mutation was applied.
            Duck.Instance().DressUp();
        }, 1);

    }

    


}
