/*
 * Dresses the out-eye after the duck is touched 33 times with no duckBoomed event between touches.
 * Touches are ignored while it is worn, and removing it by any route clears both the flag and the
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Outeye : SecretContent
{
	public Dress outeye;

	private int points;

	private bool dressed;

	public override void Initialize()
	{
		points = 0;
		base.Initialize();
		GameAction.AddListener(GameAction.Type.duckTouched, DuckTouched);
		GameAction.AddListener(GameAction.Type.duckBoomed, OnDuckBoomed);
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.itemUndressed, OnItemUndressed);
	}

	private void DuckTouched(List<object> parameters)
	{
		if (dressed)
			return;

		points++;
		// The match is exact, and the dressed flag set below stops counting until OnItemUndressed
		// clears it.
		if (points == 33)
		{
			points = 0;

			Duck.Instance().DressUp(outeye, true);
			dressed = true;
		}
	}

	private void OnDuckBoomed(List<object> parameters)
	{
		points = 0;
	}

	private void OnItemDressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress dress = parameters[0] as Dress;
		if (dress != outeye)
			return;

		dressed = true;
	}

	private void OnItemUndressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress dress = parameters[0] as Dress;
		if (dress != outeye)
			return;

		dressed = false;
		points = 0;
	}
}
