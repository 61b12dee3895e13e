/*
 * Handles a single timed offer. StartDiscount stores a 24-hour expiry and an active flag in
 * PlayerPrefs under keys built from discountName. IsActive reads them back and clears the flag
 * once the offer has expired, and Replace and Restore switch the listed objects between their
 * offer and regular states. While the offer is active, Update refreshes a countdown label every 30
 * seconds, and Buy fires the configured event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Discount : MonoBehaviour
{
	public string discountName;
	[System.Serializable]
	public class Replacement
	{
		public string name;
		public GameObject go;
		public bool regularState;
		public bool replacedState;
	}
	public TextMesh lblPrice;
	public Text time;
	public int iapId;
	public List<Replacement> replacements;
	bool isActive;
	/// <summary>
	/// Starts at zero, so the first Update after activation refreshes the label at once.
	/// </summary>
	float timer;
	System.DateTime expire;
	
	public UnityEvent buy;

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isActive)
		{
			timer -= Time.deltaTime;
			if (timer < 0f)
			{
				timer = 30f;
				System.TimeSpan delta = expire.Subtract(System.DateTime.Now);
				int hours = delta.Hours;
				int minutes = delta.Minutes;
				string sTime = "00:00";
				// Negative components after expiry fall back to "00:00"; otherwise e.g. 5 h 7 min
				// gives "05:07".
				if (hours >= 0 && minutes >= 0)
				{
					sTime = string.Empty;
					if (hours >= 10)
						sTime += hours;
					else
						sTime += "0" + hours;
					sTime += ":";
					if (minutes >= 10)
						sTime += minutes;
					else
						sTime += "0" + minutes;
				}
				time.text = sTime;
			}
		}
	}
	
	public void Replace()
	{
		for (int i = 0; i < replacements.Count; i++)
		{
			// Entries with no object are skipped.
			if (replacements[i].go != null)
			{
				replacements[i].go.SetActive(replacements[i].replacedState);
			}
		}
	}

	public void Restore()
	{
		for (int i = 0; i < replacements.Count; i++)
		{
			if (replacements[i].go != null)
			{
				replacements[i].go.SetActive(replacements[i].regularState);
			}
		}
	}

	public void StartDiscount()
	{
		expire = System.DateTime.Now;
		expire = expire.Add(new System.TimeSpan(24, 0, 0));
		PlayerPrefs.SetString("Discount" + discountName + "Expire", expire.ToString());
		PlayerPrefs.SetInt("Discount" + discountName + "Active", 1);
	}

	public void StopDiscount()
	{
		expire = System.DateTime.Now;
		PlayerPrefs.SetString("Discount" + discountName + "Expire", expire.ToString());
		PlayerPrefs.SetInt("Discount" + discountName + "Active", 0);
	}

	/// <summary>
	/// Also refreshes the expire and isActive fields that Update relies on, and clears the stored
	/// flag when the expiry is past or cannot be parsed.
	/// </summary>
	public bool IsActive()
	{
		Debug.Log("Check discount Discount" + discountName + "Active " + PlayerPrefs.GetInt("Discount" + discountName + "Active", 0));
		isActive = false;
		if (PlayerPrefs.GetInt("Discount" + discountName + "Active", 0) == 0)
			return false;
		string sExpire = PlayerPrefs.GetString("Discount" + discountName + "Expire", string.Empty);
		if (System.DateTime.TryParse(sExpire, out expire))
		{
			if (expire.CompareTo(System.DateTime.Now) < 0)
			{
				PlayerPrefs.SetInt("Discount" + discountName + "Active", 0);
				return false;
			}
			else
			{
				isActive = true;
				return true;
			}
		}
		PlayerPrefs.SetInt("Discount" + discountName + "Active", 0);
		return false;
	}

	public void Buy()
	{
		Debug.Log("Buy discount " + this + " " + buy.GetPersistentMethodName(0) + " " + iapId, gameObject);
		if(buy != null)
			buy.Invoke();
	}
}
