/*
 * Sets the masked sprite to the duck's skin, then follows applySkin actions whose first parameter
 * is a Skin; the object starts inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class CopySkin : MonoBehaviour
{
	public MaskedSprite ms;

	// Use this for initialization
	void Start()
	{
		ms.SetSkin(Duck.Instance().skin);
		GameAction.AddListener(GameAction.Type.applySkin, OnApplySkin);

		gameObject.SetActive(false);
	}

	void OnApplySkin(List<object> parameters)
	{
		if (parameters.Count < 1)
			return;
		var skin = parameters[0] as Skin;
		if (skin == null)
			return;
		ms.SetSkin(skin.skin);
	}
}
