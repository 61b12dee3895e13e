/*
 * Rewards three forest dresses in a row. Each dressed event for forest adds a point, and any other
 * dressed item resets the count to zero. At three points the dipperhat is put on the duck and
 * counting restarts. A duck boom event also clears the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dipperhat : SecretContent
{
    public Dress dipperhat;
    public Dress forest;

    private int points = 0;

    public override void Initialize()
    {
        base.Initialize();
        GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
        GameAction.AddListener(GameAction.Type.itemUndressed, OnItemUndressed);
        GameAction.AddListener(GameAction.Type.duckBoomed, OnDuckBoomed);
        points = 0;
    }

    private void OnItemDressed(List<object> parameters)
    {
        // Events whose first parameter is missing or is not a Dress are ignored and leave the
        // count unchanged.
        if (parameters.Count <= 0)
        {
            return;
        }
        Dress d = parameters[0] as Dress;
        if (d == null)
        {
            return;
        }
        if (d == forest)
        {
            points++;
        }
        else
        {
            points = 0;
        }
        // Example: forest, forest, other gives 0, while forest three times reaches 3 and dresses
        // the hat.
        if (points >= 3)
        {
            Duck.Instance().DressUp(dipperhat, true);
            points = 0;
        }
    }

    private void OnItemUndressed(List<object> parameters)
    {
        if (parameters.Count <= 0)
        {
            return;
        }
        Dress d = parameters[0] as Dress;
        if (d == null)
        {
            return;
        }
    }

    private void OnDuckBoomed(List<object> parameters)
    {
        points = 0;
    }
}
