/*
 * Forwards game actions to Unity Analytics as custom events. Start tags the session with the
 * device identifier, subscribes one handler to every action, and uses the stored FirstLaunch flag
 * to send a one-off FirstLaunch event. In a first-launch session, lastTutorStep tracks tutorial
 * progress, so quitting or pausing before step 14 reports LeaveGame. SendEvent turns alternating
 * name/value arguments into event properties and appends the build number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Analytics : MonoBehaviour {
	private bool firstLaunch = false;

	public int buildNumber = 43;
	/// <summary>
	/// Stays -1 until a tutorialStep action arrives. Any value of 14 or more suppresses LeaveGame.
	/// </summary>
	private int lastTutorStep = -1;
	
	void Awake () {
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () {
		UnityEngine.Analytics.Analytics.SetUserId(SystemInfo.deviceUniqueIdentifier);
		GameAction.AddListener(OnActionHappens);

		if (PlayerPrefs.GetInt("FirstLaunch", 0) == 0) {
			firstLaunch = true;
			
			// ScoresSynced becomes 1 on a first launch. On a later launch it becomes 2 only if
			// still unset.
			PlayerPrefs.SetInt("ScoresSynced", 1);

			SendEvent("FirstLaunch", "UserId", SystemInfo.deviceUniqueIdentifier, "GraphicMemory", SystemInfo.graphicsMemorySize, "SystemMemoty", SystemInfo.systemMemorySize);

			PlayerPrefs.SetInt("FirstLaunch", 1);
		} else {
			if (PlayerPrefs.GetInt("ScoresSynced", 0) == 0) {
				PlayerPrefs.SetInt("ScoresSynced", 2);
			}

			int step = PlayerPrefs.GetInt("stepsTutor", 0);
			if (step > 4) lastTutorStep = 14;
		}
	}

	/// <summary>
	/// Each case reads parameters at fixed positions, so the action must carry enough of them;
	/// crashDetected needs four. Purchase cases need a boxed int second value, so 3 becomes Item3.
	/// </summary>
	void OnActionHappens (GameAction.Type actionType, List<object> parameters) {
		switch (actionType) {
		case GameAction.Type.tutorialPassed:
			SendEvent("TutorialPassed");
			break;

		case GameAction. Type.newDressOpened:
			SendEvent("DressOpened", "Dress", parameters[0]);
			break;

		case GameAction.Type.taskFinished:
			SendEvent("TaskComplete", "Task", parameters[0]);
			break;

		case GameAction.Type.allTasksFinished:
			SendEvent("AllTasksComplete", "NumTasks", parameters[0]);
			break;

		case GameAction.Type.firstPurchase:
			SendEvent("FirstPurchase", "Task", parameters[0], "Item", "Item"+(int)parameters[1]);
			break;

		case GameAction.Type.purchase:
			SendEvent("Purchase", "Task", parameters[0], "Item", "Item"+(int)parameters[1]);
			break;

		case GameAction.Type.fullReset:
			SendEvent("FullReset");
			break;

		case GameAction.Type.tutorialStep:
			SendEvent("TutorStep", "Step", parameters[0]);
			lastTutorStep = (int)parameters[0];
			break;

		case GameAction.Type.scene2Loaded:
			SendEvent("Scene2Loaded", "Time", Time.realtimeSinceStartup);
			break;

		case GameAction.Type.gameLoaded:
			SendEvent("GameLoaded", "Time", Time.realtimeSinceStartup);
			break;

		case GameAction.Type.tutorialStarted:
			SendEvent("TutorialStarted", "Time", Time.realtimeSinceStartup);
			break;

		case GameAction.Type.crashDetected:
			SendEvent("Crash", "Time", parameters[0], "Act0", parameters[1], "Act1", parameters[2], "Act2", parameters[3]);
			break;

		default:
			break;
		}
	}

	void SendEvent (string evtName, params object[] parameters) {
		if (evtName == null || evtName == string.Empty) return;

		Dictionary<string, object> eventDict = new Dictionary<string, object>();
		// Reads pairs until a name is not a string or a value is missing. For example, ("Time",
		// 3.2f, "Step", 5) yields Time, Step and Build 43. A repeated name, or one named Build,
		// makes Dictionary.Add throw.
		for (int i = 0; i < parameters.Length; i += 2) {
			if (i+1 >= parameters.Length) break;
			if (!(parameters[i] is string)) break;
			string propName = (string)parameters[i];
			eventDict.Add(propName, parameters[i+1]);
		}
		eventDict.Add("Build", buildNumber);
		
		Dictionary<string, string> localDict = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> entry in eventDict) {
			localDict.Add(entry.Key, entry.Value.ToString());
		}
		UnityEngine.Analytics.Analytics.CustomEvent(evtName, eventDict);
	}

	void OnApplicationQuit () {
		// Only a first-launch session still below tutorial step 14 reports leaving.
		if (firstLaunch && lastTutorStep < 14) {
			SendEvent("LeaveGame", "Time", Time.realtimeSinceStartup, "Step", lastTutorStep);
		}
	}
	
	void OnApplicationPause (bool paused) {
		if (paused && firstLaunch && lastTutorStep < 14) {
			SendEvent("LeaveGame", "Time", Time.realtimeSinceStartup, "Step", lastTutorStep);
		}
	}
}
