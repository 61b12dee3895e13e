/*
 * Moves a pointing hand through the tutorial. The saved step count is read at startup, and if the
 * tutorial is unfinished (4 or less) every saved preference is wiped and the hand starts at the
 * tap spot. Public step methods move, mirror and tilt the hand for each stage. Two looping
 * coroutines show drag gestures by setting flags that Update uses to glide the hand toward a
 * target. Only FinishTutor saves progress, writing 5 so that later launches skip both the wipe and
 * the tutorial.
 */
using UnityEngine;
using System.Collections;

public class TutorController : MonoBehaviour {
    public Transform recPos1, recPos2, recPos3, tapPos, duckPos, buttonShopPos, wormPos, magazinPos, afroPos, mouthPos, hatPos;
    private int stepsTutor;
    public GameObject[] Hand;
    private bool drag, dragDress;
    private Vector3 refV;
    private Vector3 DragStartPos;
    private bool dressLoopStarted;

    void Awake()
    {
        // The default 0 is used when the key is absent; any value up to 4 means the tutorial is
        // unfinished.
        stepsTutor = PlayerPrefs.GetInt("stepsTutor", 0);
        if (stepsTutor <= 4)
        {
            // DeleteAll clears every key, stepsTutor included, so an unfinished tutorial always
            // starts over from a clean save.
            PlayerPrefs.DeleteAll();
        }
    }

	void Start () {
        // recPos2 is kept only when the tutorial is done; otherwise TapTutor moves the hand right
        // away.
        gameObject.transform.position = recPos2.position;
        if (stepsTutor <= 4)
        {
            // The wipe is repeated here, which also clears any keys written between Awake and
            // Start.
            PlayerPrefs.DeleteAll();
        }
        if (stepsTutor <= 4)
        {

            Hand[0].SetActive(true);
            TapTutor();
        }

    }

    void TapTutor()
    {
        gameObject.transform.position = tapPos.position;

        // The hand sits 0.5 units to the right of tapPos.
        gameObject.transform.position = new Vector2(gameObject.transform.position.x + 0.5f, gameObject.transform.position.y);
    }
    public void BoomTutor()
    {
        gameObject.transform.position = duckPos.position;

        // Places the hand 1 unit left of and 3.5 units above the duck, with its mirroring undone.
        gameObject.transform.position = new Vector2(gameObject.transform.position.x-1, gameObject.transform.position.y+3.5f);

        gameObject.transform.localScale = new Vector2(1, 1);
    }
    public void FoodTutor()
    {
        print("FoodTutor");
        // Only step 0 moves to 1, so a later step is never lowered.
        if (stepsTutor == 0)
            stepsTutor = 1;
        Hand[0].SetActive(true);
        gameObject.transform.position = buttonShopPos.position;

        gameObject.transform.position = new Vector2(gameObject.transform.position.x+1.5f, gameObject.transform.position.y);
        // A negative x scale mirrors the hand, and the 25 degrees are added to the current angle,
        // so repeated calls keep tilting it further.
        gameObject.transform.localScale = new Vector2(-1, 1);
        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z + 25);
    }
    public void FoodDragAndDrop()
    {
        stepsTutor = 2;

        StartCoroutine("DragAndDrop");
        
    }
    /// <summary>
    /// Each pass hides the tap hand, waits 0.45 seconds and shows the drag hand at the start point;
    /// 0.5 seconds later it sets drag so Update glides the hand toward the mouth for 1.2 seconds,
    /// then starts the next pass. On the first pass drag is false, so the start is worked out as
    /// wormPos plus (0.3, 0.3) and saved; later passes find drag true and jump back to that saved
    /// start.
    /// </summary>
    IEnumerator DragAndDrop()
    {
        Hand[0].SetActive(false);
        yield return new WaitForSeconds(0.45f);


        Hand[1].SetActive(true);
        if (!drag)
        {
            gameObject.transform.position = wormPos.position;
            gameObject.transform.position = new Vector2(gameObject.transform.position.x + 0.3f, gameObject.transform.position.y + 0.3f);
            DragStartPos = gameObject.transform.position;
        }
        else
        {
            gameObject.transform.position = DragStartPos;
        }
        drag = false;
        yield return new WaitForSeconds(0.5f);
        drag = true;
        yield return new WaitForSeconds(1.2f);
        // Each pass is started by name, so StopCoroutine with the same name in DressTutor can end
        // the loop.
        StartCoroutine("DragAndDrop");

    }

    public void DressTutor()
    {
        StopCoroutine("DragAndDrop");
        // Clearing drag stops Update from gliding the hand toward the mouth.
        drag = false;

        Hand[1].SetActive(false);
        Hand[0].SetActive(true);
        
        gameObject.transform.position = tapPos.position;
        gameObject.transform.position = new Vector2(gameObject.transform.position.x+0.5f, gameObject.transform.position.y);
        // Resetting the rotation removes the tilt added in FoodTutor.
        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        
    }
    public void MagazineTutor()
    {
        stepsTutor = 3;
        gameObject.transform.localScale = new Vector2(1, 1);
        gameObject.transform.position = magazinPos.position;
        gameObject.transform.position = new Vector2(gameObject.transform.position.x - 0.5f, gameObject.transform.position.y);
        // Mirroring is undone and the hand is tilted to 35 degrees, half a unit left of the shop
        // spot.
        gameObject.transform.eulerAngles = new Vector3(0, 0, 35);
        
    }
    public void DressDragAndDrop()
    {
        gameObject.transform.localScale = new Vector2(-1, 1);
        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        gameObject.transform.position = hatPos.position ;

        // dressLoopStarted starts the dress loop only once, so later calls just reposition the
        // hand.
        if (!dressLoopStarted)
        {
            dressLoopStarted = true;
            Hand[0].SetActive(false);
            StartCoroutine("DressUpDragAndDrop");
        }
            
        
    }
    /// <summary>
    /// Uses the same pattern as DragAndDrop, but starts at the hat and glides toward a point 2.5
    /// units to its right.
    /// </summary>
    IEnumerator DressUpDragAndDrop()
    {
        yield return new WaitForSeconds(0.45f);

        Hand[1].SetActive(true);
        if (!dragDress)
        {
            gameObject.transform.position = hatPos.position;
            DragStartPos = gameObject.transform.position;
        }
        else
        {
            gameObject.transform.position = DragStartPos;
        }
        dragDress = false;
        yield return new WaitForSeconds(0.5f);
        dragDress = true;
        yield return new WaitForSeconds(1.2f);
        StartCoroutine("DressUpDragAndDrop");
        
    }
    public void TaskerTutorGo()
    {
        // Stops the dress loop and clears its flag before the tap hand is shown again.
        StopCoroutine("DressUpDragAndDrop");
        dragDress = false;
        Hand[1].SetActive(false);
        Hand[0].SetActive(true);
        stepsTutor = 4;

        gameObject.transform.position = duckPos.position;
        gameObject.transform.localScale = new Vector2(-1, 1);
        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        // The hand ends 0.7 units right of and 2 units above the duck, mirrored.
        gameObject.transform.position = new Vector2(gameObject.transform.position.x + 0.7f, gameObject.transform.position.y + 2);
    }
    public void FinishTutor()
    {
        stepsTutor = 5;
        // 5 is above the threshold of 4, so on later launches Awake and Start neither wipe
        // preferences nor show the hand.
        PlayerPrefs.SetInt("stepsTutor", stepsTutor);
        Hand[1].SetActive(false);
        Hand[0].SetActive(false);
    }
	// Update is called once per frame
	void Update () {
        if (drag)
        {
            // Both glides share refV as their SmoothDamp velocity with a 0.4 second smoothing
            // time, so in the 1.2 second window the hand mostly closes the gap rather than landing
            // exactly on the target.
            gameObject.transform.position = Vector3.SmoothDamp(gameObject.transform.position, new Vector2(mouthPos.position.x, mouthPos.position.y + 0.3f), ref refV, 0.4f);
        }
        if (dragDress)
        {
            gameObject.transform.position = Vector3.SmoothDamp(gameObject.transform.position, new Vector2(hatPos.position.x+2.5f, hatPos.position.y), ref refV, 0.4f);
        }
	}
}
