/*
 * Controls a panel that offers one not-yet-worn dress from the current task, unlocked by inserting
 * tickets and watching unskippable ads. Tickets overlapping the trigger are tracked in ticket.
 * TicketPutIn consumes that ticket only when an ad is ready, lighting lamp1 at step 0 or lamp2 at
 * step 1. ShowAd plays the ad, and on success Print moves step to 1 or Reprint moves it to 2. Both
 * set printing, which blocks ticket input and Close until Stop is called. Colorize swaps the dress
 * image to the colored material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HorseProphet : MonoBehaviour {
	public Animator anim;

	public GameObject ticket1;
	/// <summary>
	/// Start positions are cached once so that Show can put the tickets back after they have been
	/// dragged.
	/// </summary>
	Vector3 ticket1StartPos;
	public GameObject ticket2;
	Vector3 ticket2StartPos;

	public GameObject lamp1;
	public GameObject lamp2;

	public Image dressImage;
	Dress currentDress;

	public Material colorlessMaterial;
	public Material coloredMaterial;
	public Material monochromeMaterial;

	GameObject ticket;

	/// <summary>
	/// Progress through the sequence: 0 before printing, 1 after Print, 2 after Reprint. Show
	/// resets it to 0.
	/// </summary>
	int step = 0;
	bool inited = false;
	bool printing = false;

	void Start() {
		Init ();
	}

	void Init() {
		ticket1StartPos = ticket1.transform.position;
		ticket2StartPos = ticket2.transform.position;

		inited = true;
	}

	void Update() {

	}

	/// <summary>
	/// Only the ticket currently overlapping the trigger is accepted. Any other GameObject passed
	/// in is ignored.
	/// </summary>
	public void TicketPutIn(GameObject ticket) {
		if (printing)
			return;

		if (ticket == this.ticket && AdsController.Instance().IsAdReady(AdsProvider.AdType.unskipablevideo)) {
			ticket.SetActive (false);

			if (step == 0) {
				lamp1.SetActive (true);
				anim.SetTrigger ("PutTicket1");
			}
			else if (step == 1) {
				lamp2.SetActive (true);
				anim.SetTrigger ("PutTicket2");
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		Ticket tic = other.GetComponent<Ticket> ();

		if (tic != null) {
			ticket = tic.gameObject;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		Ticket tic = other.GetComponent<Ticket> ();

		// Clears the tracked ticket only when that same ticket leaves. Another ticket exiting does
		// not drop the one still inside.
		if (tic != null && ticket == tic.gameObject) {
			ticket = null;
		}
	}

	public void Show() {
		if (!inited)
			Init ();

		lamp1.SetActive (false);
		lamp2.SetActive (false);

		ticket1.SetActive (true);
		ticket2.SetActive (true);

		ticket1.transform.position = ticket1StartPos;
		ticket2.transform.position = ticket2StartPos;

		Task task = Tasker.Instance().GetCurrentTask();
		List<Dress> dresses = new List<Dress>(task.dresses);
		// Dresses the duck already wears are removed. The i-- keeps the index on the element that
		// shifted into the removed slot.
		for (int i = 0; i < dresses.Count; i++) {
			if (Duck.Instance().IsDressed(dresses[i])) {
				dresses.RemoveAt(i);
				i--;
			}
		}

		// When every task dress is already worn, the method returns before SetActive, so the
		// panel's visibility is left unchanged.
		if (dresses.Count == 0)
			return;

		currentDress = dresses [UnityEngine.Random.Range (0, dresses.Count)];

		Sprite sprite;
		// Skins show their skin sprite in the monochrome material. Other dresses use their
		// SpriteRenderer sprite in the colorless material until Colorize runs.
		if (currentDress is Skin) {
			sprite = (currentDress as Skin).skin;
            dressImage.material = monochromeMaterial;
		} else {
			SpriteRenderer sr = currentDress.GetComponent<SpriteRenderer>();
			sprite = sr.sprite;
			dressImage.material = colorlessMaterial;
		}
        
		dressImage.sprite = sprite;

		anim.SetTrigger ("Idle");

		step = 0;
		gameObject.SetActive (true);
	}

	public void Close() {
		if (printing)
			return;

		gameObject.SetActive (false);
	}

	public void ShowAd() {
		AdsController.Instance().ShowAd(AdsProvider.AdType.unskipablevideo, (b) => {
			if (!b)
				return;
			
			if (step == 0)
				Print();
			else if (step == 1)
				Reprint();
		});
	}

	public void Print() {
		anim.SetTrigger ("Print");

		step = 1;

		printing = true;
	}

	public void Reprint() {
		anim.SetTrigger ("Reprint");

		step = 2;

		printing = true;
	}

	public void Stop() {
		printing = false;
	}

	public void Colorize() {
		dressImage.material = coloredMaterial;
	}
}
