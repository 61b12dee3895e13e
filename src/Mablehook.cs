/*
 * Dresses the mablehook after three giraffeToasted events with no duckBoomed event between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mablehook : SecretContent
{
	public Dress mablehook;

	private int points;

	public override void Initialize()
	{
		points = 0;
		base.Initialize();
		GameAction.AddListener(GameAction.Type.giraffeToasted, OnGiraffeToasted);
		GameAction.AddListener(GameAction.Type.duckBoomed, OnDuckBoomed);
	}

	private void OnGiraffeToasted(List<object> parameters)
	{
		points++;
		// The count is reset on award, so each further three toasts award it again.
		if (points >= 3)
		{
			points = 0;

			Duck.Instance().DressUp(mablehook, true);
		}
	}

	private void OnDuckBoomed(List<object> parameters)
	{
		points = 0;
	}
}
