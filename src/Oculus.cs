/*
 * Dresses the oculus when a worm, bug, spider, fly and dragonfly are all present at once. Each
 * kind has a live count that goes up on foodAppear and down on foodDesappear, chosen by which
 * component the food carries, so one food with several of these components changes several counts.
 * A dressed flag, kept by the itemDressed and itemUndressed listeners, stops repeat dressing while
 * the oculus is worn.
 */
using UnityEngine;
using System.Collections.Generic;

public class Oculus : SecretContent
{
	public Dress oculus;

	private int worms;
	private int bugs;
	private int spiders;
	private int flies;
	private int dragons;
	private bool dressed;

	public override void Initialize()
	{
		base.Initialize();
		GameAction.AddListener(GameAction.Type.foodAppear, OnFoodAppear);
		GameAction.AddListener(GameAction.Type.foodDesappear, OnFoodDesappear);
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.itemUndressed, OnItemUndressed);

		worms = 0;
		bugs = 0;
		spiders = 0;
		flies = 0;
		dragons = 0;
		dressed = false;
	}

	private void OnFoodAppear(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Food food = parameters[0] as Food;
		if (food == null)
			return;

		if (food.GetComponent<Worm>() != null)
			worms++;

		if (food.GetComponent<Bug>() != null)
			bugs++;

		if (food.GetComponent<Spider>() != null)
			spiders++;

		if (food.GetComponent<Fly>() != null)
			flies++;

		if (food.GetComponent<Dragonfly>() != null)
			dragons++;

		// The counts are updated before this check, so food that appears while the oculus is worn
		// is still tracked, and the next appearance after removal can award it at once.
		if (dressed)
			return;

		// One of each kind is enough, and extra food of one kind does not help.
		if (worms >= 1 && bugs >= 1 && spiders >= 1 && flies >= 1 && dragons >= 1)
			Duck.Instance().DressUp(oculus, true);
	}

	private void OnFoodDesappear(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Food food = parameters[0] as Food;
		if (food == null)
			return;

		if (food.GetComponent<Worm>() != null)
			worms--;

		if (food.GetComponent<Bug>() != null)
			bugs--;

		if (food.GetComponent<Spider>() != null)
			spiders--;

		if (food.GetComponent<Fly>() != null)
			flies--;

		if (food.GetComponent<Dragonfly>() != null)
			dragons--;
	}

	private void OnItemDressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress d = parameters[0] as Dress;
		if (d == null)
			return;

		if (d == oculus)
			dressed = true;
	}

	private void OnItemUndressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		Dress d = parameters[0] as Dress;
		if (d == null)
			return;

		if (d == oculus)
			dressed = false;
	}
}
