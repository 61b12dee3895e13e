using UnityEngine;
using System.Collections.Generic;

public class PewDiePie : SecretContent
{
	public List<Dress> requiredDresses;
	public List<Dress> oneOfThem;

	private int points;

	public Dress pewDiePie;

	/// <summary>
	/// Tracked dresses worn now; its size always equals points.
	/// </summary>
	private List<Dress> nowDressed = new List<Dress>();

	public override void Initialize() 
	{
		base.Initialize();
		GameAction.AddListener(GameAction.Type.itemDressed, OnItemDressed);
		GameAction.AddListener(GameAction.Type.itemUndressed, OnItemUndressed);

		points = 0;
		nowDressed.Clear();
	}

	private void OnItemDressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		var item = parameters[0] as Dress;
		if (item == null)
			return;

		// A repeat dressed event for a worn item is not counted twice.
		if (nowDressed.Contains(item))
			return;

		if (requiredDresses.Contains(item) || oneOfThem.Contains(item))
		{
			points++;
			nowDressed.Add(item);

			// Target is one more than the required list, e.g. 3 required means any 4 tracked
			// dresses from either list worn at once. Checked only when a tracked dress is counted,
			// so the award's own itemDressed does not award it again.
			if (points == requiredDresses.Count + 1)
				Duck.Instance().DressUp(pewDiePie, true);
		}
	}

	private void OnItemUndressed(List<object> parameters)
	{
		if (parameters.Count <= 0)
			return;

		var item = parameters[0] as Dress;
		if (item == null)
			return;

		if (!nowDressed.Contains(item))
			return;

		nowDressed.Remove(item);
		points--;
	}
}
