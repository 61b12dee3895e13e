/*
 * An egg that loops a wobble from its rotation and scale curves while it falls under a constant
 * downward acceleration, and breaks when it reaches Ground.level. Boom settles the egg only once:
 * a collected egg pays its balloons as money and spawns its prefabs, a broken egg gives nothing,
 * and both then show a two-frame burst before the object is destroyed. IsCreated is a separate
 * chance roll that keeps a miss count between calls, so the odds move along the chances list the
 * longer it keeps failing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Egg : MonoBehaviour {

    public AnimationCurve  rotation;
    public AnimationCurve  scaleX;
    public AnimationCurve  scaleY;

    [SerializeField]
    private float          animLength;

    private float      timer;
    private float      velocity;
    private SpriteRenderer sr;
    private SpriteAnimator sa;
    public Sprite[]        boomAnim;
    private bool           boomed;

    public int             baloons;

    public List<GameObject> prefabs;
    public bool             oneRandomPrefab;

    public AudioClip        boomSound;

    // Use this for initialization
    void Start () {
        boomCounter = 0;
        sr = GetComponent<SpriteRenderer>();
        sa = GetComponent<SpriteAnimator>();

        // The clamp keeps the division in Update and the wrap loop away from a zero length, which
        // would divide by zero or never end.
        if (animLength < 0.01f)
        {
            animLength = 0.01f;
        }
    }

    [SerializeField]
    private List<float> chances;

    private int boomCounter;

    // Update is called once per frame
    void Update () {

        if ( boomed )
        {
            return;
        }

        timer += Time.deltaTime;
        // Whole lengths are removed so timer ends at most animLength and f stays between 0 and 1;
        // with animLength 1 and timer 2.3 the loop leaves 0.3.
        while ( timer > animLength)
        {
            timer -= animLength;
        }

        float f = timer / animLength;

        
        transform.rotation = Quaternion.Euler( 0, 0, rotation.Evaluate( f ) );

        Vector3 s = new Vector3(scaleX.Evaluate(f), scaleY.Evaluate(f), 1);
        transform.localScale = s;

        Vector3 pos = transform.position;
        // This is motion under an acceleration of 1 unit per second squared: position moves by
        // v·dt − dt²/2, then velocity drops by dt, and since velocity starts at 0 the egg falls
        // from rest.
        pos.y += velocity*Time.deltaTime - 1 * Time.deltaTime * Time.deltaTime / 2;
        velocity -= 1 * Time.deltaTime;
        transform.position = pos;

        // Reaching the ground calls Boom(false), which counts as broken, so no money is paid and
        // no prefab is spawned.
        if ( transform.position.y <= Ground.level )
        {
            Boom( false );
        }
    }

    /// <summary>
    /// The boomed flag makes later calls return at once, so the sound, the action and the rewards
    /// happen only once per egg.
    /// </summary>
    public void Boom(bool create = true)
    {
        if ( boomed )
        {
            return;
        }

        AudioPlayer.Instance().Play( boomSound );

        if (create)
        {
            GameAction.TriggerAction( GameAction.Type.eggCollected );
        }
        else
        {
            GameAction.TriggerAction( GameAction.Type.eggBroken );
        }

        boomed = true;

        if ( create )
        {
            if ( baloons > 0 )
            {
                GameController.Instance().AddMoney( baloons );
            }

            // With oneRandomPrefab a single prefab is picked uniformly; otherwise every prefab is
            // spawned, and an empty list spawns nothing either way.
            if ( oneRandomPrefab && prefabs.Count > 0 )
            {
                Instantiate( prefabs[ Random.Range( 0, prefabs.Count ) ], transform.position, Quaternion.identity );
            }
            else
            {
                for (int i = 0; i < prefabs.Count; i++)
                {
                    Instantiate(prefabs[i], transform.position, Quaternion.identity);
                }
            }

        }

        if ( sa != null )
        {
            sa.enabled = false;
        }

        // Without a SpriteRenderer the burst coroutine never starts, so the object is not
        // destroyed here.
        if ( sr != null )
        {
            StartCoroutine( BoomAnim() );
        }
    }

    /// <summary>
    /// Needs at least two sprites in boomAnim, each shown for 0.1 seconds before the object is
    /// removed.
    /// </summary>
    private IEnumerator<YieldInstruction> BoomAnim()
    {
        sr.sprite = boomAnim[ 0 ];
        yield return new WaitForSeconds( 0.1f );
        sr.sprite = boomAnim[ 1 ];
        yield return new WaitForSeconds( 0.1f );

        Destroy(gameObject);
    }


    /// <summary>
    /// The chance index grows by one every 10 misses, or every 5 with doubleChance, and is capped
    /// at the last entry; boomCounter 23 gives index 2, or 4 with doubleChance. An empty chances
    /// list gives index −1, which returns false.
    /// </summary>
    public bool IsCreated( bool doubleChance = false )
    {
        int ind = boomCounter / 10;
        if ( doubleChance )
        {
            ind = boomCounter / 5;
        }

        if ( ind >= chances.Count )
        {
            ind = chances.Count - 1;
        }

        if ( ind < 0 )
        {
            return false;
        }

        float rnd = Random.Range(0f, 100f);
        float ch = chances[ ind ];

        if ( doubleChance )
        {
            // The boost is 1 + (100 − ch)/100, so ch 40 becomes 40 × 1.6 = 64 and ch 100 stays at
            // 100.
            ch *= 1 + (100 - ch) / 100;
        }

        // A hit resets the miss count; a miss adds one to it, which raises the odds on later
        // calls.
        if ( rnd < ch )
        {
            boomCounter = 0;
            return true;
        }

        boomCounter++;
        return false;
    }
}
