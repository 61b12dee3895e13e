/*
 * Detects sessions that ended without a quit or pause. Track sets a finished flag and saves the
 * elapsed time each second, and quit and pause clear that flag. If the next start finds the flag
 * still set, it triggers crashDetected with the last saved time and the three most recent action
 * names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CrashReporter : MonoBehaviour
{
	int counter = 0;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

	}

	// Use this for initialization
	void Start()
	{
		GameAction.AddListener(OnActionHappens);

		if (PlayerPrefs.GetInt("CrashReporterFinished", 0) == 1)
		{
			float time = PlayerPrefs.GetFloat("CrashReporterTime");
			GameAction.TriggerAction(GameAction.Type.crashDetected,
			                         time,
			                         PlayerPrefs.GetString("CrashReporterAction0"),
			                         PlayerPrefs.GetString("CrashReporterAction1"),
			                         PlayerPrefs.GetString("CrashReporterAction2"));
		}

		// Started after the check, so it reads the previous session's flag.
		StartCoroutine(Track());
	}

	void OnActionHappens(GameAction.Type type, List<object> prms)
	{
		PlayerPrefs.SetString("CrashReporterAction" + counter, type.ToString());
		// Ring buffer of three slots: the oldest name is overwritten, so slot order is not time
		// order.
		counter = (counter + 1) % 3;
	}
	
	IEnumerator Track()
	{
		PlayerPrefs.SetInt("CrashReporterFinished", 1);
		while (true)
		{
			
			PlayerPrefs.SetFloat("CrashReporterTime", Time.realtimeSinceStartup);
			yield return new WaitForSeconds(1.0f);
		}
	}

	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("CrashReporterFinished", 0);
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			PlayerPrefs.SetInt("CrashReporterFinished", 0);
		}
		else
		{
			PlayerPrefs.SetInt("CrashReporterFinished", 1);
		}
	}
}
