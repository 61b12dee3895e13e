/*
 * Schedules the poo hat 1.5 seconds after each poo eaten, and the king poo hat instead on the
 * fifth poo in a row, after which the count restarts. Poo is not counted while the king poo hat is
 * worn. Putting on any other dress, or taking the poo hat off, restarts the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class PooHat : SecretContent 
{
	public Dress pooHat;
	public Dress kingPooHat;

	private int points;
	private bool kingMode;
	private bool skip;

	public override void Initialize() 
	{
		base.Initialize();
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.itemUndressed, OnItemUndressed);
		GameAction.AddListener(GameAction.Type.pooEaten, OnPooEaten);
		points = 0;
	}

	private void OnItemDressed(List<object> parameters)
	{
		if (parameters.Count < 1)
			return;

		var item = parameters[0] as Dress;
		if (item == null)
			return;

		if (item == kingPooHat)
			kingMode = true;

		if (item != pooHat)
			points = 0;
	}

	private void OnItemUndressed(List<object> parameters)
	{
		if (parameters.Count < 1)
			return;

		var item = parameters[0] as Dress;
		if (item == null)
			return;

		if (item == kingPooHat)
			kingMode = false;


		// skip is set by the last poo eaten, and it lets one poo hat removal pass without a reset.
		// The next removal of any item clears it.
		if (!skip && item == pooHat)
			points = 0;

		skip = false;
	}

	private void OnPooEaten(List<object> parameters)
	{
		if (kingMode)
			return;

		points++;

		if (points < 5)
        {
            DefferedExecution.Instance().Execute(() =>
            {
                Duck.Instance().DressUp(pooHat, true);
            }, 1.5f);
        }
		else
		{
			points = 0;
            DefferedExecution.Instance().Execute(() =>
            {
                Duck.Instance().DressUp(kingPooHat, true);
            }, 1.5f);
        }

		skip = true;
	}
}
