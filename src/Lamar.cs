/*
 * Dresses Lamar after three spiderFled events in a row, and a duckBoomed event in between starts
 * the count over.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lamar : SecretContent
{
	public Dress lamar;

	private int points;

	public override void Initialize() 
	{
		points = 0;
		base.Initialize();
		GameAction.AddListener(GameAction.Type.spiderFled, OnSpiderFled);
		GameAction.AddListener(GameAction.Type.duckBoomed, OnDuckBoomed);
	}

	private void OnSpiderFled(List<object> parameters)
	{
		points++;
		// The count resets on award, so each further three flights award it again.
		if (points == 3)
		{
			points = 0;

			Duck.Instance().DressUp(lamar, true);
		}
	}

	private void OnDuckBoomed(List<object> parameters)
	{
		points = 0;
	}
}
