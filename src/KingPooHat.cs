/*
 * Dresses the king poo hat after the fifth poo eaten, with a 1.5 second delay. The fire version is
 * used instead when the FireEggMutation preference is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class KingPooHat : SecretContent 
{
	public Dress pooHat;
	public Dress kingPooHat;
	public Dress firePooHat;
	public Dress fireKingPooHat;

	private int points;

	public override void Initialize() 
	{
		points = 0;
		base.Initialize();
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.pooEaten, OnPooEaten);
	}

	private void OnItemDressed(List<object> parameters)
	{
		if (parameters.Count < 1)
			return;

		var item = parameters[0] as Dress;
		if (item == null)
			return;

		// Other dresses restart the count, but the two poo hats do not, since PooHat puts the poo
		// hat on after each poo.
		if (item != pooHat && item != firePooHat)
			points = 0;
	}

	private void OnPooEaten(List<object> parameters)
	{
		points++;

		// The count is not reset here, so the award fires once and the count keeps rising until
		// another dress resets it.
		if (points == 5)
		{
			Dress hat = kingPooHat;
			if (PlayerPrefs.GetInt("FireEggMutation", 0) == 1)
				hat = fireKingPooHat;

			DefferedExecution.Instance().Execute(() => 
			{
				Duck.Instance().DressUp(hat, true);
			}, 1.5f);
		}
	}
}
