/*
 * Spawns eggs at (0, 4) while the createEgg action is allowed. An egg is either forced through
 * createNow or found by asking each prefab's IsCreated in array order, and the first one that
 * succeeds is used. A running flag, set by StartEggStep and cleared by EndEggStep, blocks showMenu
 * through the checker registered in Start.
 */
using UnityEngine;
using System.Collections;

public class EggsController : MonoSingleton<EggsController> {

    public Egg[] eggPref;
    public bool doubleChance;
    public int createNow = -1;

    private bool running = false;

    private GameAction createEggAction = new GameAction( GameAction.Type.createEgg );

    // Use this for initialization
    void Start ()
    {
        GameAction.AddChecker( GameAction.Type.showMenu, AllowOpenMenu );
    }

    public void StartEggStep()
    {
        running = true;
    }

    public IEnumerator EggsStep()
    {
        GameObject go = CreateEgg();

        // A destroyed Unity object compares equal to null, so this loop waits until the egg
        // removes itself; if no egg was made it ends at once.
        while (go != null)
        {
            yield return null;
        }
    }

    public void EndEggStep()
    {
        running = false;
    }

    private GameObject CreateEgg()
    {
        if (!createEggAction.Allowed())
        {
            return null;
        }

        GameObject go= null;

        // createNow forces one prefab index and is then reset to −1; a value outside the array is
        // ignored and left as it is.
        if ( createNow >= 0 && createNow < eggPref.Length )
        {
            go = Instantiate( eggPref[ createNow ], new Vector2( 0, 4 ), Quaternion.identity ).gameObject;
            createNow = -1;
        }

        // Earlier prefabs win ties, and each IsCreated call changes that prefab's miss count, so
        // later prefabs are rolled only when every earlier one misses.
        for (int i = 0; i < eggPref.Length && go == null; i++ )
        {
            if ( eggPref[ i ].IsCreated( doubleChance ) )
            {
                go = Instantiate(eggPref[i], new Vector2(0, 4), Quaternion.identity).gameObject;
            }
        }

        if ( go != null )
        {
            createEggAction.Executed();
        }

        return go;
    }

    private bool AllowOpenMenu(GameAction.Type actionType, System.Collections.Generic.List<System.Object> parameters)
    {
        return !running;
    }
}
