/*
 * Puts the fez on after six meals with no combinationCleared event between them. The first three
 * meals fill numEatenFood and the next three fill numAdditionalFood.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fez : SecretContent 
{
	public Dress fez;

	private int numEatenFood;
	private int numAdditionalFood;

	public override void Initialize() 
	{
		base.Initialize();
		GameAction.AddListener(GameAction.Type.foodEaten, OnFoodEaten);
		GameAction.AddListener(GameAction.Type.combinationCleared, OnCombinationCleared);

		numEatenFood = 0;
		numAdditionalFood = 0;
	}

	private void OnFoodEaten(List<object> parameters)
	{
		if (numEatenFood < 3)
			numEatenFood++;
		else
			numAdditionalFood++;

		// Fires only at exactly 3, so a seventh meal does not dress it again until a clear resets
		// both counters.
		if (numAdditionalFood == 3)
			Duck.Instance().DressUp(fez, true);
	}

	private void OnCombinationCleared(List<object> parameters)
	{
		numEatenFood = 0;
		numAdditionalFood = 0;
	}
}
