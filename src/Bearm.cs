/*
 * Plays the duck's bearm slap when GameAction allows fishSlap. Registered fish that are visible
 * are hidden first, and the slap then starts half a second later. When the duck animation ends,
 * those fish are shown again. While the slap plays, allowActions is false, and the checker
 * registered with GameAction returns it to block actions.
 */
using UnityEngine;

using System.Collections.Generic;

public class Bearm : MonoSingleton<Bearm>
{
	public DuckAnimator duck;
	public DuckAnimation getBearmAnim;
	public Animator bearm;
	private bool allowActions = true;

	List<Fish> fishes = new List<Fish>();
	/// <summary>
	/// Parallel to fishes by index: whether each fish was showing when last checked, so ShowFishes
	/// brings back only those.
	/// </summary>
	List<bool> states = new List<bool>();
	// Use this for initialization
	void Start ()
	{
		GameAction.AddChecker(Checker);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Do()
	{
		Debug.Log("Get bearm " + GameAction.Allowed(GameAction.Type.fishSlap));
		if (!GameAction.Allowed(GameAction.Type.fishSlap))
			return;

		allowActions = false;
		if (HideAllFishes())
		{
			Invoke("LaunchAnimations", 0.5f);
		}
		else
			LaunchAnimations();
	}

	void LaunchAnimations()
	{
		duck.Play(getBearmAnim, 1, (bool f) =>
		{
			allowActions = true;
			ShowFishes();
		}
		);

		bearm.SetTrigger("Slap");
		AudioPlayer.Instance().Play(Sounds.Instance().getBearm);
	}

	bool ActionsAllowed()
	{
		return allowActions;
	}

	bool Checker(GameAction.Type type, List<object> parameters)
	{
		return allowActions;
	}

	public void RegisterFish(Fish fish)
	{
		if (fish == null)
			return;

		if (fishes.Contains(fish))
			return;

		fishes.Add(fish);
		states.Add(fish.IsShowing());

	}

	bool HideAllFishes()
	{
		
		bool result = false;

		for (int i = 0; i < fishes.Count; i++)
		{
			
			if (fishes[i] == null)
				continue;
			
			states[i] = fishes[i].IsShowing();
			if (states[i])
			{
				fishes[i].Hide(false);
				result = true;
			}
		}
		return result;
	}

	public void ShowFishes()
	{
		
		for (int i = 0; i < fishes.Count; i++)
		{
			
			if (fishes[i] == null)
				continue;
			
			if (states[i])
			{
				fishes[i].Show();
			}
		}
	}
}
