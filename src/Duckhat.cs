/*
 * Puts the duck hat on once the inflate state steps from 9 to 1 six times without breaking the
 * cycle 9, 1, 0, 9. The three GameAction listeners share the counter and a dressed flag, so
 * counting stops while the hat is worn and starts again from zero after it is removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Duckhat : SecretContent 
{
	public Dress duckhat;

	private int points;

	private bool dressed;
	private int? prevState;

	public override void Initialize() 
	{
		base.Initialize();
		GameAction.AddListener(GameAction.Type.inflateState, OnStateChanged);
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.itemUndressed, OnItemUndressed);

		points = 0;
		dressed = false;
	}

	private void OnStateChanged(List<object> parameters)
	{
		if (dressed)
			return;

		if (parameters.Count <= 0)
			return;

		int? state = parameters[0] as int?;
		if (state == null)
			return;

		// Only 9 to 1 scores. 1 to 0 and 0 to 9 keep the count, and any other step resets it,
		// including the first state, when prevState is still null.
		if (state == 1 && prevState == 9)
		{
			points++;
		}
		else if (state == 0 && prevState == 1)
		{
		}
		else if (state == 9 && prevState == 0)
		{
		}
		else
		{
			points = 0;
		}

		prevState = state;

		if (points == 6)
		{
			Duck.Instance().DressUp(duckhat, true);

			dressed = true;
			points = 0;
		}
	}

	private void OnItemDressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress dress = parameters[0] as Dress;
		if (dress != duckhat)
			return;

		dressed = true;
	}

	private void OnItemUndressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress dress = parameters[0] as Dress;
		if (dress != duckhat)
			return;

		dressed = false;
		points = 0;
	}
}
