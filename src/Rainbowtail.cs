/*
 * Dresses the rainbow tail whenever the rainbowtail action fires, unless the tail is already worn.
 * The dressed flag is kept only by the itemDressed and itemUndressed listeners, so it follows the
 * tail however it was put on or taken off.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rainbowtail : SecretContent 
{
	public Dress rainbowtail;

	private bool dressed;

	public override void Initialize() 
	{
		base.Initialize();
		GameAction.AddListener(GameAction.Type.rainbowtail, OnRainbowtail);
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.itemUndressed, OnItemUndressed);

		dressed = false;
	}

	private void OnRainbowtail(List<object> parameters)
	{
		if (dressed)
			return;

		Duck.Instance().DressUp(rainbowtail, true);
	}

	private void OnItemDressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress d = parameters[0] as Dress;
		if (d == null)
			return;

		if (d == rainbowtail)
			dressed = true;
	}

	private void OnItemUndressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress d = parameters[0] as Dress;
		if (d == null)
			return;

		if (d == rainbowtail)
			dressed = false;
	}
}
