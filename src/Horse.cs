/*
 * Runs a ticket machine panel that reveals one dress the current task still needs. Show removes
 * dresses the duck already wears, ones already predicted, and imposibleDress, then picks one of
 * the rest at random, displays it and prices the ticket at ten times the number of past uses. A
 * ticket collider inside the trigger is tracked in currTicket. Dropping it spends the money and
 * starts InsertTicket, then Print. Those coroutines add the dress to taskHint.predictedDresses,
 * save the whole list to PlayerPrefs, and fly a copy of the paper to hintPos. The buisy flag
 * blocks Close and further drops until Print finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class Horse : MonoSingleton<Horse> {
	public GameObject					panel;
	
	public Animator						arm;
	public	Animator					lampLeft;
	public	Animator					lampRight;
	public Animator						paper;
	public Animator						ticket;
    public Ticket                       ticket1;
    private Vector3                     ticket1StartPos;

    private Ticket                      currTicket;
	/// <summary>
	/// Set in OnTicketDrop and cleared at the end of Print or Reprint. While it is true, Close and
	/// OnTicketDrop return at once.
	/// </summary>
	private	bool						buisy = false;
	
	private	bool						inited = false;

	public Image						dressImage;
	public Image						duckImage;
	public	Material					duckSkin;
	
	private	Dress						currentDress;

	public BoxCollider2D					col;
	public TaskHint						taskHint;
	public Animator						hint;
	public BoxCollider2D				hintCol;

	public Transform					hintPos;

    private int ticketPrice;
    public TextMesh                     price;

    public Image                        btnHorse;

    public AudioClip                    biletInSFX;
    public AudioClip                    rotateSFX;
    public AudioClip                    printSFX;
    public AudioClip                    lampOnSFX;

    public GameObject hand;

    public Dress imposibleDress;

    private bool firstTime = true;

	void Start() {
        // The key defaults to 1, so the hand pointer shows until the first ticket is inserted,
        // which saves 0.
        firstTime = PlayerPrefs.GetInt("HorseFirstTime", 1) == 1;
		if (!inited) InitHorse();
		// When a task finishes, the saved predictions and their stored count are cleared. Because
		// the list is empty at that point, the check below dims the button only if the current
		// task lists no dresses.
		GameAction.AddListener(GameAction.Type.taskFinished, (List<System.Object> l) => {
			Debug.LogError ("Task finished");
			taskHint.predictedDresses.Clear();
			PlayerPrefs.SetInt("PredictedDresses", 0);
			hint.ResetTrigger("move");
			hint.SetTrigger("move2");
			hintCol.enabled = false;

			if (taskHint.predictedDresses.Count >= Tasker.Instance().GetCurrentTask().dresses.Count) {
				btnHorse.raycastTarget = false;
				Color c = Color.white;
				c.a = 0.4f;
				btnHorse.color = c;
			} else {
				btnHorse.raycastTarget = true;
				btnHorse.color = Color.white;
			}
		});
	}

    private void Check()
    {
        // ticketPrice is the value Show computed most recently.
        if (GameController.Instance().Money() >= ticketPrice)
        {
            ticket1.Activate();
        }
        else
        {
            ticket1.Disactivate();
        }
    }
	
	private void InitHorse() {
		taskHint.predictedDresses.Clear();
		// The predictions are stored as a count plus strings PredictedDress0 to
		// PredictedDress(count-1), each parsed as a Triplet combination. Combinations that resolve
		// to no dress are skipped, so the list can end up shorter than the count.
		int count = PlayerPrefs.GetInt("PredictedDresses", 0);
		Debug.Log("Init Horse " + count);
		for (int i = 0; i < count; i ++) {
			string data = PlayerPrefs.GetString("PredictedDress" + i, string.Empty);
			Triplet comb = new Triplet(data);
			Dress d = FoodCombinations.Instance().GetDress(comb);
			Debug.Log("Dress " + i + " " + data + " " + comb.ToString() + " " + (d == null));
			if (d != null) taskHint.predictedDresses.Add(d);
		}
		if (taskHint.predictedDresses.Count > 0) {
			hint.ResetTrigger("move2");
			hint.SetTrigger("move");
			hintCol.enabled = true;
		}
		// When the predictions cover as many dresses as the task has, the button is shown at 40%
		// alpha and stops receiving clicks.
		if (taskHint.predictedDresses.Count >= Tasker.Instance().GetCurrentTask().dresses.Count) {
			btnHorse.raycastTarget = false;
			Color c = Color.white;
			c.a = 0.4f;
			btnHorse.color = c;
		}
        // Captured once, here. Show moves the ticket back to this position each time the panel
        // opens.
        ticket1StartPos = ticket1.transform.position;
		inited = true;
	}
	
	public void Show() {
		if (!inited) {
			InitHorse();
		}

		AudioPlayer.Instance().Play(Sounds.Instance().clickSound);

		Task t = Tasker.Instance().GetCurrentTask();
		List<Dress> dressList = new List<Dress>(t.dresses);
		// Stepping i back after RemoveAt makes the loop check the element that moved into the
		// freed slot.
		for (int i = 0; i < dressList.Count; i ++) {
			if (Duck.Instance().IsDressed(dressList[i]) || taskHint.predictedDresses.Contains(dressList[i])) {
				dressList.RemoveAt(i);
				i --;
			}
		}
		
		if (dressList.Contains(imposibleDress)) {
			dressList.Remove(imposibleDress);
		}

        int numUses = PlayerPrefs.GetInt("HorseNumUses", 0);
        // The price grows with each use: 0 the first time, 30 after three insertions.
        ticketPrice = numUses * 10;

		// With nothing left to reveal, the ticket is disabled and currentDress stays null.
		if (dressList.Count == 0) {
            ticket1.Disactivate();
			currentDress = null;
		} else {
            Check();
			currentDress = dressList[Random.Range(0, dressList.Count)];
			
			ApplyDress();
		}

        price.text = ticketPrice.ToString();

        lampLeft.gameObject.SetActive(false);
        lampRight.gameObject.SetActive(false);

		ticket1.gameObject.SetActive(true);
		ticket1.transform.position = ticket1StartPos;   
        
		ticket.gameObject.SetActive(false);
		
		paper.gameObject.SetActive(true);
		
		panel.SetActive(true);

		col.enabled = true;

		if (firstTime) {
			hand.SetActive (true);
		} else {
			hand.SetActive (false);
		}
	}

	public void Close() {
		if (buisy) return;

		col.enabled = false;
		panel.SetActive(false);
	}
	
	private void ApplyDress() {
		// A skin is shown on the duck image by setting its texture and _ScaleOffset on the shared
		// duckSkin material. Any other dress shows the sprite from its own SpriteRenderer.
		if (currentDress is Skin) {
			dressImage.gameObject.SetActive(false);
			duckImage.gameObject.SetActive(true);
			
			duckSkin.SetTexture("_SkinTex", (currentDress as Skin).skin.texture);
			duckSkin.SetVector("_ScaleOffset", new Vector4(0.5f, 0.5f, 0, 0));
			
			return;
		} else {
			SpriteRenderer sr = currentDress.GetComponent<SpriteRenderer>();
			dressImage.sprite = sr.sprite;
			dressImage.gameObject.SetActive(true);
			duckImage.gameObject.SetActive(false);
		}
	}
	
	public void Colorize() {
	}

    public void OnTicketDrop()
    {
		Debug.Log ("Drop ticket " + buisy + " " + (currTicket == null));
		if (buisy) return;
        // currTicket is set only while a Ticket collider is inside this trigger. The money taken
        // is the price from the last Show, and the use counter that raises the next price goes up
        // here.
        if (currTicket != null)
        {
			buisy = true;
            currTicket.gameObject.SetActive(false);
            StartCoroutine(InsertTicket());
            GameController.Instance().SpendMoney(ticketPrice);
            int numUses = PlayerPrefs.GetInt("HorseNumUses", 0);
            PlayerPrefs.SetInt("HorseNumUses", numUses + 1);

			PlayerPrefs.SetInt("HorseFirstTime", 0);
			firstTime = false;
			hand.SetActive (false);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
		Debug.Log ("Trigger enter");
        // Remembers the last ticket that entered; a non-ticket collider leaves it as it is.
        Ticket entered = other.GetComponent<Ticket>();
        if (entered != null)
            currTicket = entered;
    }

    void OnTriggerExit2D(Collider2D other)
    {
		Debug.Log ("Trigger exit");
        // A collider with no Ticket returns null here, which matches currTicket only when it is
        // already null.
        if (other.GetComponent<Ticket>() == currTicket)
        {
            currTicket = null;
        }
    }

	/// <summary>
	/// Plays the insert animation, waits 0.5 s, switches on both lamps, waits another 0.5 s, and
	/// then records the prediction. Print runs last.
	/// </summary>
	private IEnumerator	InsertTicket() {
        AudioPlayer.Instance().Play(biletInSFX);

        ticket.gameObject.SetActive(true);
		ticket.SetTrigger("Insert");
		
		yield return new WaitForSeconds(0.5f);

        AudioPlayer.Instance().Play(lampOnSFX);

        lampLeft.gameObject.SetActive(true);
        lampLeft.SetTrigger("SwitchOn");
		lampRight.gameObject.SetActive(true);
		lampRight.SetTrigger("SwitchOn");
		
		yield return new WaitForSeconds(0.5f);
		
		// The hint slides in only when this is the first prediction. After that it is already
		// visible.
		if (taskHint.predictedDresses.Count == 0) {
			hint.ResetTrigger("move2");
			hint.SetTrigger("move");
			hintCol.enabled = true;
		}

		taskHint.predictedDresses.Add(currentDress);

		int count = taskHint.predictedDresses.Count;
		PlayerPrefs.SetInt("PredictedDresses", count);
 		// Every entry is written again, not only the new one, so the stored strings always match
 		// the list order.
 		for (int i = 0; i < count; i ++) {
			string s = FoodCombinations.Instance().GetCombination(taskHint.predictedDresses[i]).ToString();
			Debug.Log("Store dress " + i + " " + s);
			PlayerPrefs.SetString("PredictedDress" + i, s);
		}

		if (taskHint.predictedDresses.Count >= Tasker.Instance().GetCurrentTask().dresses.Count) {
			btnHorse.raycastTarget = false;
			Color c = Color.white;
			c.a = 0.4f;
			btnHorse.color = c;
		}

		StartCoroutine(Print());
	}

	private IEnumerator Print() {

        AudioPlayer.Instance().Play(rotateSFX, true, true);
        arm.SetTrigger("Rotate");
		paper.SetTrigger("Print");
		
		yield return new WaitForSeconds(2f);

        AudioPlayer.Instance().Stop(rotateSFX);

        arm.SetTrigger("Idle");

		yield return new WaitForSeconds(0.5f);

        AudioPlayer.Instance().Play(printSFX);

        // The original paper is hidden. The clone is detached from its parent and loses its
        // Animator, so only the loop below moves and scales it.
        GameObject paperfly = Instantiate(paper).gameObject;
		paper.gameObject.SetActive(false);
		paperfly.transform.SetParent(null);
		Destroy(paperfly.GetComponent<Animator>());

		col.enabled = false;

		panel.SetActive(false);

		Vector3 vel = Vector3.zero;
		Vector3 targetPos = hintPos.position;
		float dist = (targetPos - paperfly.transform.position).magnitude;
		// SmoothDamp moves the paper toward hintPos with a 0.2 s smoothing time until it is within
		// 0.05 units. Its scale is min(dist, 3) / 3, so it is full size at 3 or more units away
		// and half size at 1.5 units.
		while (dist > 0.05f) {
			yield return null;
			paperfly.transform.position = Vector3.SmoothDamp(paperfly.transform.position, targetPos, ref vel, 0.2f);
			dist = (targetPos - paperfly.transform.position).magnitude;
			float scale = Mathf.Min(dist, 3f) / 3f;
			paperfly.transform.localScale = new Vector3(scale, scale, scale);
		}
		
		Destroy(paperfly);
		
		// Clearing buisy only after the paper lands keeps the machine locked for the whole
		// animation.
		buisy = false;
	}
	
	private IEnumerator Reprint() {
		arm.SetTrigger("Rotate");
		paper.SetTrigger("Reprint");
		
		yield return new WaitForSeconds(2f);
		
		arm.SetTrigger("Idle");
		
		buisy = false;
	}

	/// <summary>
	/// Each call resets the opposite trigger first, so only one scale request is pending on the
	/// hint animator.
	/// </summary>
	public void Down() {
		hint.ResetTrigger("scaledown");
		hint.SetTrigger("scaleup");
	}

	public void Up() {
		hint.ResetTrigger("scaleup");
		hint.SetTrigger("scaledown");
	}

}
