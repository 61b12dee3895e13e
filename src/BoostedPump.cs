/*
 * Switches the game into a timed boosted mode and back. Activate makes the boosted pump
 * GameController's tap button, doubles the egg chance and speeds up the come-in animations. It
 * also points the boom, eggs and giraffe at bigger payouts. Update counts the timer down and
 * drives the progress bar, then calls Disactivate at zero to restore the normal values. Down and
 * Up only move and scale tr for a pressed look.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoostedPump : MonoBehaviour
{
	public SpriteButton normalPump, boostedPump;
	public Transform tr;
	public Vector3 normalPos, pressedPos;
	public Vector3 normalScale, pressedScale;

	public GameObject moneyPrefabNormal, moneyPrefabBoosted;

	public BoomController bc;
	public List<Egg> eggs;
	public List<GameObject> normalNumbers, boostedNumbers;
	/// <summary>
	/// Indexed like eggs: entry i of each list goes to egg i, so each list needs at least
	/// eggs.Count entries.
	/// </summary>
	public List<int> normalRevs, boostedRevs;

	public BoosterProgress progress;

	private float timer;

	public float time = 60.0F;
	private float delta = 4.0F;

	public Giraffe giraffe;
	public GameObject plus6, plus3;

	public GameObject shine;

	public void Activate()
	{
		timer = time;

		progress.Show();
		progress.SetVal(1.0F);

		EggsController.Instance().doubleChance = true;

		ComeInController.Instance().SetAnimationMultiplier(2.0F);

		var activePump = GameController.Instance().tapButton.gameObject.activeSelf;

		normalPump.gameObject.SetActive(false);
		// The new pump takes over the old one's visibility, so a hidden tap button stays hidden.
		boostedPump.gameObject.SetActive(activePump);

		GameController.Instance().tapButton = boostedPump;

		bc.numberPrefab = moneyPrefabBoosted;
		bc.boomCost = 2;


		for (int i = 0; i < eggs.Count; i++)
		{
			eggs[i].baloons = boostedRevs[i];
			eggs[i].prefabs.Clear();
			eggs[i].prefabs.Add(boostedNumbers[i]);
		}

		giraffe.prefabs[0] = plus6;
		giraffe.addMoney = 6;
	}

	void Disactivate()
	{
		progress.Hide();

		EggsController.Instance().doubleChance = false;

		ComeInController.Instance().SetAnimationMultiplier(1.2F);

		var activeTap = GameController.Instance().tapButton.gameObject.activeSelf;

		boostedPump.gameObject.SetActive(false);
		normalPump.gameObject.SetActive(activeTap);

		GameController.Instance().tapButton = normalPump;

		bc.numberPrefab = moneyPrefabNormal;
		bc.boomCost = 1;


		for (int i = 0; i < eggs.Count; i++)
		{
			eggs[i].baloons = normalRevs[i];
			eggs[i].prefabs.Clear();
			eggs[i].prefabs.Add(normalNumbers[i]);
		}

		giraffe.prefabs[0] = plus3;
		giraffe.addMoney = 3;
	}

	void Update()
	{
		if (shine.activeSelf && !boostedPump.IsInteractable())
			shine.SetActive(false);
		if (!shine.activeSelf && boostedPump.IsInteractable())
			shine.SetActive(true);
		
		if (timer > 0.0F)
		{
			// Adding delta keeps the bar from emptying before the timer ends; with time 60, a
			// timer of 0 still shows 4/64.
			progress.SetVal((timer+delta) / (time+delta));
			timer -= Time.deltaTime;
			if (timer <= 0.0F)
			{
				Disactivate();
			}
		}
	}

	public void Down()
	{
		tr.localPosition = pressedPos;
		tr.localScale = pressedScale;
	}

	public void Up()
	{
		tr.localPosition = normalPos;
		tr.localScale = normalScale;
	}

}
