/*
 * Gives the duck the light sword, without showing it, after nine broken eggs with no egg collected
 * in between.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightSword : SecretContent
{
	public Dress lightsword;

	private int points;

	public override void Initialize()
	{
		points = 0;
		base.Initialize();
		GameAction.AddListener(GameAction.Type.eggBroken, OnEggBroken);
		GameAction.AddListener(GameAction.Type.eggCollected, OnEggCollected);
	}

	private void OnEggBroken(List<object> parameters)
	{
		points++;
		if (points >= 9)
		{
			points = 0;

			// The count is reset first, so the next award needs nine more breaks.
			Duck.Instance().DressUpInvisible(lightsword);
		}
	}

	private void OnEggCollected(List<object> parameters)
	{
		points = 0;
	}
}
