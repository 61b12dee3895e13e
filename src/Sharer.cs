/*
 * Takes a screenshot with a flash and hands it to the native share sheet. Share checks GameAction,
 * then CreateScreenShot hides the toHide objects, remembering their active states by index, and
 * shows toShow. It then starts a coroutine that flashes, captures, restores both lists and shares
 * once the file exists. The first completed share, tracked in PlayerPrefs under FirstShare, pays
 * 20 money and hides the +20 badge that Check shows once the current task number passes 1.
 * ShareMedia is a separate path that sends an Android intent.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sharer : MonoBehaviour 
{	
	public List<GameObject> toHide;
	public List<GameObject> toShow;

	public Texture2D imageForPosting;
	private bool isProcessing;

	public string message;

	public AudioClip sound;

	public UnityEngine.UI.Image flash;

	public GameObject plus20Image;
	public GameObject plus20Prefab;

	List<bool> states = new List<bool>();

	bool firstShare = true;

	void Start()
	{
		// A missing key reads as 1, so a fresh install counts as not yet shared.
		if(PlayerPrefs.GetInt("FirstShare", 1) == 1)
		{
			firstShare = true;
			plus20Image.SetActive(false);
			StartCoroutine(Check());
		}
		else
		{
			firstShare = false;
			plus20Image.SetActive(false);
		}
	}
  	
  	void OnError (string error) {
     	Debug.Log ("Error : " + error);
  	}

  	void OnSuccess (string msg) {
     	Debug.Log ("Success : " + msg);
	}
	
	IEnumerator Check()
	{
		while(firstShare)
		{
			if(!plus20Image.activeSelf && Tasker.Instance().GetCurrentTaskNum() > 1)
			{
				plus20Image.SetActive(true);
			}

			yield return new WaitForSeconds(2);
		}
	}

	IEnumerator CreateScreenShotCoroutine()
	{
		// Set before the flash, so a second Share call during the flash is blocked.
		isProcessing = true;

		// Flash runs to its end before the capture, so the overlay has faded and its object is
		// inactive when the screenshot is taken.
		yield return Flash();

		yield return new WaitForEndOfFrame();

		string screenshotName = "screenshot.png";
		string screenShotPath = Application.persistentDataPath + "/" + screenshotName;

		// The old capture is deleted so DelayedShare waits for the new file rather than sharing
		// the previous one.
		if (System.IO.File.Exists(screenShotPath))
			System.IO.File.Delete(screenShotPath);

		Application.CaptureScreenshot(screenshotName);
		
		yield return new WaitForSeconds(1);

		// Entries line up with states by index; null objects were stored as false and are skipped
		// here.
		for(int i = 0; i<toHide.Count && i < states.Count; ++i)
		{					
			if (toHide[i] == null) 
			{
				continue;
			}
			toHide[i].SetActive(states[i]);
		}	

		for(int i = 0; i<toShow.Count; ++i)
		{
			toShow[i].SetActive(false);
		}

		yield return DelayedShare(screenShotPath, string.Empty);
		isProcessing = false;

		if(firstShare)
		{
			// The reward runs once: the flag is persisted before money is added, and Check stops
			// polling because firstShare is now false.
			PlayerPrefs.SetInt("FirstShare", 0);
			firstShare = false;
			plus20Image.SetActive(false);

			Instantiate(plus20Prefab, plus20Image.transform.position, Quaternion.identity);
			GameController.Instance().AddMoney(20);
		}
	}

	IEnumerator DelayedShare(string screenShotPath, string text)
	{	
		while(!File.Exists(screenShotPath))
		{
			yield return new WaitForSeconds(0.05f);
		}

		NativeShare.Share(text, screenShotPath, string.Empty, string.Empty, "image/png", true, string.Empty);
	}			

	IEnumerator Flash()
	{
		float q = 0;

		flash.gameObject.SetActive(true);

		Color c = flash.color;

		while(q < 1)
		{
			// At 10 per second the flash rises from 0 to 1 in about 0.1 s and falls back in about
			// 0.1 s.
			q += 10*Time.deltaTime;
			if(q > 1)
				q = 1;
			
			c.a = q;
			flash.color = c;

			yield return null;
		}

		while(q > 0)
		{
			q -= 10*Time.deltaTime;
			if(q < 0)
				q = 0;

			c.a = q;
			flash.color = c;

			yield return null;
		}

		flash.gameObject.SetActive(false);
	}

	/// <summary>
	/// isProcessing is set until the capture is handed to the share sheet, so calls in the meantime
	/// return early.
	/// </summary>
	void CreateScreenShot()
	{
		if(isProcessing)
			return;
		
		AudioPlayer.Instance().Play(sound);
		
		states.Clear();

		for(int i = 0; i<toHide.Count; ++i)
		{								
			if (toHide[i] == null) 
			{
				states.Add(false);
			}
			else
			{
				states.Add(toHide[i].activeSelf);
				toHide[i].SetActive(false);
			}
		}	

		for(int i = 0; i<toShow.Count; ++i)
		{
			toShow[i].SetActive(true);
		}

		StartCoroutine(CreateScreenShotCoroutine());
	}

	public void Share()
	{
		if(!GameAction.Allowed(GameAction.Type.selfie))
			return;
		
		CreateScreenShot();
	}

	void Post()
	{
		ShareMedia("Share Caption",message,imageForPosting);
		isProcessing = false;
	}

	private void ShareMedia(string caption, string message, Texture2D image)
	{
		if (imageForPosting == null)
		{
			return;
		}

		byte[] dataToSave = image.EncodeToPNG();

		// Each call writes a new timestamped PNG in persistentDataPath, so earlier files are kept.
		string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

		// To Save Images to Mobile Device
		System.IO.File.WriteAllBytes(destination, dataToSave);

		if (!Application.isEditor)
		{
			//Work in Android Only As of Now
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);

			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "" + message);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),"SUBJECT");

			intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
	}
}
