/*
 * Gives the duck the scorpio, without showing it, on every 333rd duckBoomed event, and the count
 * starts again from zero after each award.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scorpio : SecretContent
{
	public Dress scorpio;

	private int points;

	public override void Initialize()
	{
		points = 0;
		base.Initialize();
		GameAction.AddListener(GameAction.Type.duckBoomed, OnDuckBoomed);
	}

	private void OnDuckBoomed(List<object> parameters)
	{
		points++;
		if (points >= 333)
		{
			points = 0;

			Duck.Instance().DressUpInvisible(scorpio);
		}
	}
}
