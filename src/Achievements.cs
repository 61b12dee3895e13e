/*
 * Unlocks achievements in response to game actions. Start subscribes handlers for duck, food,
 * dress and new-food actions, then re-checks duck milestones already reached. The duck and worm
 * totals are kept in PlayerPrefs, and the handlers increment them. A handler opens an achievement
 * when a total lands exactly on a configured threshold. Both lists are scanned in order, so their
 * thresholds must be ascending.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Achievements : MonoBehaviour {
	[System.Serializable]
	public class DressAchievements {
		public Dress dress;
		public string achId;
	}

	[System.Serializable]
	public class WormsAchievements {
		public int worms;
		public string achId;
	}

	[System.Serializable]
	public class DucksAchievements {
		public int ducks;
		public string achId;
	}

	public List<DressAchievements> dressAchievements;
	public List<WormsAchievements> wormsAchievements;
	public List<DucksAchievements> ducksAchievements;

	// Use this for initialization
	void Start () {
		GameAction.AddListener(GameAction.Type.duckBoomed, OnDuckBoomed);
		GameAction.AddListener(GameAction.Type.foodEaten, OnFoodEaten);
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.newFoodOpened, OnNewFoodOpened);
		
		CheckDucksAchievements();
	}

	/// <summary>
	/// Reopens each duck achievement whose threshold the stored total has reached, skipping ids
	/// saved under UnstoredAch0 onward. With thresholds 10, 50 and 100, a total of 60 tries only
	/// the first two.
	/// </summary>
	void CheckDucksAchievements () {
		int unstored = PlayerPrefs.GetInt("UnstoredAchivements", 0);
		List<string> opened = new List<string>();
		for (int i = 0; i < unstored; i ++) {
			string id = PlayerPrefs.GetString("UnstoredAch"+i, string.Empty);
			opened.Add(id);
		}

		int ducks = PlayerPrefs.GetInt("TotalDucks", 0);
		for (int i = 0; i < ducksAchievements.Count; i ++) {
			if (ducks < ducksAchievements[i].ducks) break;
			if (!opened.Contains(ducksAchievements[i].achId)) {
				GooglePlay.Instance().OpenAchivement(ducksAchievements[i].achId, null);
			}
		}
	}


	void OnDuckBoomed (List<object> parameters) {
		int ducks = PlayerPrefs.GetInt("TotalDucks", 0);
		ducks ++;
		PlayerPrefs.SetInt("TotalDucks", ducks);

		// Skips thresholds below the new total and fires only on an exact match. With thresholds
		// 10, 50 and 100, a total of 50 opens the second entry and 51 opens nothing.
		int i = 0;
		while (i < ducksAchievements.Count && ducks > ducksAchievements[i].ducks) i ++;
		if (i < ducksAchievements.Count && ducks == ducksAchievements[i].ducks) {
			GooglePlay.Instance().OpenAchivement(ducksAchievements[i].achId, null);
		}
	}

	void OnItemDressed (List<object> parameters) {
		if (parameters.Count <= 0) return;

		// A non-Dress parameter is ignored, and every entry referencing this Dress is opened.
		Dress dress = parameters[0] as Dress;
		if (dress == null) return;
		for (int i = 0; i < dressAchievements.Count; i ++) {
			if (dressAchievements[i].dress == dress) {
				GooglePlay.Instance().OpenAchivement(dressAchievements[i].achId, null);
			}
		}
	}

	void OnFoodEaten (List<object> parameters) {
		if (parameters.Count <= 0) return;
		
		// The cast throws unless the parameter is a boxed int. Only food 0 advances the worm
		// total.
		int food = (int)parameters[0];
		if (food == 0) {
			int worms = PlayerPrefs.GetInt("TotalWorms", 0);
			worms ++;
			PlayerPrefs.SetInt("TotalWorms", worms);
			
			int i = 0;
			while (i < wormsAchievements.Count && worms > wormsAchievements[i].worms) i ++;
			if (i < wormsAchievements.Count && worms == wormsAchievements[i].worms) {
				GooglePlay.Instance().OpenAchivement(wormsAchievements[i].achId, null);
			}
		}
	}

	void OnNewFoodOpened (List<object> parameters) {
		if (parameters.Count <= 0) return;
		
		int num = (int)parameters[0];
		// Values 4 and 5 have their own ids, and every other value opens the same fallback id.
		if (num == 4) {
			GooglePlay.Instance().OpenAchivement("YOUR_ACHIEVEMENT_ID_FOOD_4", null);
		} else if (num == 5) {
			GooglePlay.Instance().OpenAchivement("YOUR_ACHIEVEMENT_ID_FOOD_5", null);
		} else {
			GooglePlay.Instance().OpenAchivement("YOUR_ACHIEVEMENT_ID_FOOD_OTHER", null);
		}
	}
}
