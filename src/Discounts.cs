/*
 * Manages the set of Discount offers as a singleton. At start it applies every offer that is still
 * active and loads prices once the IAP controller is ready. OpenNextDiscount starts offers in
 * rotation and saves the next index in PlayerPrefs, and a coroutine rechecks expiry every 61
 * seconds. The shared active flag decides whether the fire and black bubble markers appear when
 * menu events arrive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Discounts : MonoSingleton<Discounts>
{
	public List<Discount> discounts;
	int currDiscount; // the number of discount showed at the moment

	public GameObject fire;
	public GameObject blackBubble;
	bool active; // is there an active discount

	static System.Action js;

	// Use this for initialization
	void Start ()
	{
		// Index of the next discount to try, persisted across sessions.
		currDiscount = PlayerPrefs.GetInt("CurrDiscount", 0);

		GameAction.AddListener(GameAction.Type.showMenu, ShopOpened);
		GameAction.AddListener(GameAction.Type.hideMenu, ShopClosed);
		GameAction.AddListener(GameAction.Type.menuSelected, MenuSelected);
		fire.gameObject.SetActive(false);
		blackBubble.gameObject.SetActive(false);

		StartCoroutine(InitPrices());

		active = false;
		for (int i = 0; i < discounts.Count; i++)
		{
			if (discounts[i].IsActive())
			{ // replace bonus and mark as active
				discounts[i].Replace();
				active = true;
			}
		}

		StartCoroutine(CheckDiscounts());
	}

	IEnumerator InitPrices()
	{
		// Polls every frame until the store reports ready.
		while (!IAPController.Instance().Ready())
		{
			yield return null;
		}
		for (int i = 0; i < discounts.Count; i++)
		{
			string sPrice = IAPController.Instance().GetPrice(discounts[i].iapId);
			discounts[i].lblPrice.text = sPrice;
		}
	}

	public void OpenNextDiscount()
	{
		if (currDiscount >= 0 && currDiscount < discounts.Count)
		{
			// Select not active discount
			int discount = currDiscount;
			// Walks forward from currDiscount to the first inactive offer; if all offers are
			// active, the walk wraps back and the starting one is restarted. E.g. with three
			// offers, currDiscount 1, offer 1 active and offer 2 inactive: offer 2 opens and 0 is
			// saved as next.
			do
			{
				if (!discounts[discount].IsActive())
					break;
				discount = (discount + 1) % discounts.Count; // change discount until it's not active
			} while (discount != currDiscount);
			currDiscount = discount;

			discounts[currDiscount].StartDiscount();
			discounts[currDiscount].Replace();
			Discount d = discounts[currDiscount];

			// The first callback hides the popup and buys; the second only hides it.
			Popup.Instance().SetCallbacks(()=>{ Popup.Instance().HideAnimated(); d.Buy(); }, () => { Popup.Instance().HideAnimated(); } );
			Popup.Instance().ShowAnimated(discounts[currDiscount].gameObject);

			currDiscount = (currDiscount + 1) % discounts.Count;  // next discount
			active = true;
			PlayerPrefs.SetInt("CurrDiscount", currDiscount);
		}
	}

	public void StopDiscount(int id)
	{
		Debug.Log("Stop discount " + id);
		for (int i = 0; i < discounts.Count; i++)
		{
			// Every offer whose iapId matches is stopped, not just the first.
			if (discounts[i].iapId == id)
			{
				discounts[i].StopDiscount();
			}
		}

		active = false;
		// Rebuilds active from scratch and restores the objects of each offer that is no longer
		// running.
		for (int i = 0; i < discounts.Count; i++)
		{
			if (!discounts[i].IsActive())
			{
				discounts[i].Restore();
			}
			else
			{
				active = true;
			}
		}
		if (!active)
		{
			fire.SetActive(false);
			blackBubble.gameObject.SetActive(false);
		}
		Debug.Log("Are there active discounts " + active);
	}

	IEnumerator CheckDiscounts()
	{
		while (true)
		{
			active = false;
			for (int i = 0; i < discounts.Count; i++)
			{
				if (!discounts[i].IsActive())
				{
					discounts[i].Restore();
				}
				else
				{
					active = true;
				}
			}
			if (!active)
			{
				fire.SetActive(false);
				blackBubble.gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(61);
		}
	}

	void ShopOpened(List<object> prms)
	{
		int idx = 0;
		if (prms != null && prms.Count > 0)
			idx = (int)prms[0];
		// Markers show only when an offer is active and the menu index is not 1; MenuSelected
		// applies the same rule.
		if (active && idx != 1)
		{
			fire.SetActive(true);
			blackBubble.gameObject.SetActive(true);
		}
	}
	
	void ShopClosed(List<object> prms)
	{
		fire.SetActive(false);
		blackBubble.gameObject.SetActive(false);
	}

	void MenuSelected(List<object> prms)
	{
		if (!active)
			return;
		if (prms == null)
			return;
		if (prms.Count < 1)
			return;
		int idx = (int)prms[0];
		if (idx == 1)
		{
			fire.SetActive(false);
			blackBubble.gameObject.SetActive(false);
		}
		else
		{
			fire.SetActive(true);
			blackBubble.gameObject.SetActive(true);
		}
	}
}
