/*
 * Prepares saved data on Awake. Inspector flags can wipe PlayerPrefs, skip the tutorial, grant
 * money, set the task or unlock foods. The stored BuildNumber then selects one-off migrations of
 * older saves, and the current buildNumber is written at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class Compability : MonoSingleton<Compability>
{
	public bool deleteall;
	public bool setTutorPassed;
	public bool getmoney;
	public bool openFood;
	public int currTask;
	public int buildNumber;

	void Awake()
	{
		if (deleteall)
		{
			PlayerPrefs.DeleteAll();
		}
		PlayerPrefs.Save();
		
		if (setTutorPassed)
		{
			PlayerPrefs.SetInt("stepsTutor", 5);
		}
		if (getmoney)
		{
			CMoney.SetMoney(10000);
		}
		if (currTask > 0)
		{
			PlayerPrefs.SetInt("numTask", currTask);
		}
		if (openFood)
		{
			PlayerPrefs.SetInt("flyLock", 1);
			PlayerPrefs.SetInt("dragon", 1);
			PlayerPrefs.SetInt("ant", 1);
		}

		// GetInt returns -1 on a first run, so each of the stored-number checks below runs then
		// too.
		if (PlayerPrefs.GetInt("BuildNumber", -1) < 36)
		{
			if (PlayerPrefs.HasKey("maney"))
			{
				var money = PlayerPrefs.GetInt("maney");
				CMoney.SetMoney(money);
				PlayerPrefs.DeleteKey("maney");
				PlayerPrefs.Save();
			}
		}
		if (PlayerPrefs.GetInt("BuildNumber", -1) <= 40)
		{
			var taskNum = 1 + PlayerPrefs.GetInt("numTask", 0);
			if (taskNum > 10)
			{
				PlayerPrefs.SetInt("ant", 1);
			}
		}

		if (PlayerPrefs.GetInt("BuildNumber", -1) <= 41)
		{
			if (1 + PlayerPrefs.GetInt("numTask", 0) > 10)
			{
				GooglePlay.Instance().OpenAchivement("ACHIEVEMENT_ID_PLACEHOLDER", null);
			}
		}

		// Compares the inspector value, not the stored one, so it runs on each launch while
		// buildNumber is 45 or less.
		if (buildNumber <= 45)
		{
			if (PlayerPrefs.GetInt("ant", 0) == 1)
			{
				GooglePlay.Instance().OpenAchivement("ACHIEVEMENT_ID_PLACEHOLDER", null);
			}
		}

		if (PlayerPrefs.GetInt("mutantNumFoot", 0) == 1)
		{
			PlayerPrefs.SetInt("ChickenFeet", 1);
		}

		// Maps the old mutantNum values 1 to 4 onto separate unlock keys; other values set
		// nothing.
		if (PlayerPrefs.GetInt("mutantNum", 0) > 0)
		{
			if (PlayerPrefs.GetInt("mutantNum", 0) == 1)
			{
				PlayerPrefs.SetInt("DuckToDog", 1);
			}
			else if (PlayerPrefs.GetInt("mutantNum", 0) == 2)
			{
				PlayerPrefs.SetInt("DuckToElephant", 1);
			}
			else if (PlayerPrefs.GetInt("mutantNum", 0) == 3)
			{
				PlayerPrefs.SetInt("DuckToPig", 1);
			}
			else if (PlayerPrefs.GetInt("mutantNum", 0) == 4)
			{
				PlayerPrefs.SetInt("DuckToRobot", 1);
			}
		}
		
		PlayerPrefs.SetInt("BuildNumber", buildNumber);
	}
}
