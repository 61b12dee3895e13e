/*
 * Progress bar that slides in from below and out again. Start parks it one rt height down. Show
 * and Hide animate its y between that depth and zero. SetVal shifts the fill left by the missing
 * fraction of its width.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class BoosterProgress : MonoBehaviour
{
	public RectTransform fill;
	float width;
	float height;
	public RectTransform rt;
	RectTransform me;
	// Use this for initialization
	void Start()
	{
		me = GetComponent<RectTransform>();
		width = fill.rect.width;
		height = rt.rect.height;

		var pos = me.anchoredPosition;
		pos.y = -height;
		me.anchoredPosition = pos;

		Debug.Log("Set pos " + pos + " " + height);
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	public void SetVal(float v)
	{
		
		if (v > 1.0F)
			v = 1.0F;
		if ( v < 0.0F)
			v = 0.0F;

		var pos = fill.anchoredPosition;
		// Offset is width*(v-1): v of 1 puts the fill at 0, and v of 0.25 puts it at -0.75*width.
		pos.x = width * (v-1.0F);
		fill.anchoredPosition = pos;
	}

	public void Show()
	{
		Debug.Log("Show");
		// Started by name, so that the other's stop by name reaches it and show and hide never
		// both run.
		StopCoroutine("HideCoroutine");
		StartCoroutine("ShowCoroutine");
	}

	IEnumerator ShowCoroutine()
	{
		var pos = me.anchoredPosition;
		pos.y = -height;
		me.anchoredPosition = pos;

		// Slides at the fill's width per second, so the slide's duration depends on both sizes.
		var speed = width;

		while (pos.y < 0.0F)
		{
			yield return null;
			pos.y += speed * Time.deltaTime;
			if (pos.y > 0.0F)
				pos.y = 0.0F;
			me.anchoredPosition = pos;
		}
	}

	public void Hide()
	{
		Debug.Log("Hide");
		StopCoroutine("ShowCoroutine");
		StartCoroutine("HideCoroutine");
	}

	IEnumerator HideCoroutine()
	{
		var pos = me.anchoredPosition;
		pos.y = 0.0F;
		me.anchoredPosition = pos;

		var speed = width;
		
		while (pos.y > -height)
		{
			yield return null;
			pos.y -= speed * Time.deltaTime;
			if (pos.y < -height)
				pos.y = -height;
			me.anchoredPosition = pos;
		}
	}
}
