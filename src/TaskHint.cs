/*
 * Plays a hint on the duck that previews a target outfit and then restores the real one. The
 * target is predictedDresses plus the worn items that belong to the current task. ShowCoroutine
 * places temporary copies of the target items and fades them in while fading out non-default worn
 * items. It then flickers them randomly for about two seconds, reverses the fade and destroys the
 * copies. Skins are blended through MaskedSprite2 components. While it runs, the checker
 * registered in Start reports every action type as disallowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskHint: MonoBehaviour
{
	/// <summary>
	/// Dresses required by the current task; used only to decide which worn items already count
	/// toward the hint.
	/// </summary>
	List <Dress> taskDresses = new List <Dress> ();
	List <Dress> currentDresses = new List <Dress> ();
	List <Dress> toShowDresses = new List <Dress> ();
	List <Dress> toHideDresses = new List <Dress> ();
	List <Dress> defaultDresses = new List <Dress> ();

	List <SpriteRenderer> currentDressesSprites = new List <SpriteRenderer> ();
	List <SpriteRenderer> toShowDressesSprites = new List <SpriteRenderer> ();
	List <SpriteRenderer> toHideDressesSprites = new List <SpriteRenderer> ();
	List <SpriteRenderer> defaultDressesSprites = new List <SpriteRenderer> ();
	/// <summary>
	/// Set from outside; copied into toShowDresses first on each run, so these items are always
	/// shown.
	/// </summary>
	public List <Dress> predictedDresses;

	Skin currentSkin;
	Skin toShowSkin;
	Skin defaultSkin;

	/// <summary>
	/// Assigned to every MaskedSprite2 added during the hint.
	/// </summary>
	public Material maskedMat;

	/// <summary>
	/// True from the first line of ShowCoroutine until its last line; drives both IsActionAllowed
	/// and the early return in Show.
	/// </summary>
	bool waiting;

	void Start ()
	{
		GameAction.AddChecker (IsActionAllowed);
	}

	/// <summary>
	/// Ignores the action type and parameters, so while a hint plays every action checked through
	/// this callback is refused.
	/// </summary>
	bool IsActionAllowed (GameAction.Type actionType, List <object> parameters)
	{
		return !waiting;
	}

	public void Show ()
	{
		if (!GameAction.Allowed (GameAction.Type.showBunnyHint, null))
			return;

		if (waiting)
			return;

		StopCoroutine ("ShowCoroutine");
		StartCoroutine (ShowCoroutine ());
	}

	IEnumerator ShowCoroutine ()
	{
		waiting = true;

		toShowSkin = null;
		currentDresses.Clear ();
		toShowDresses.Clear ();
		toHideDresses.Clear ();
		defaultDresses.Clear ();

		currentDressesSprites.Clear ();
		toShowDressesSprites.Clear ();
		toHideDressesSprites.Clear ();
		defaultDressesSprites.Clear ();

		taskDresses.Clear ();

		Task task = Tasker.Instance ().GetCurrentTask ();
		taskDresses.AddRange (task.dresses);
		toShowDresses.AddRange (predictedDresses);

		List <Dress> duckDresses = new List <Dress> (Duck.Instance ().NowDressed ());
		// A worn item is kept only if the task lists it and it is not already a predicted item, so
		// duplicates are not placed twice.
		for (int i = 0; i < duckDresses.Count; i ++) {
			if (taskDresses.Contains (duckDresses [i]) && !toShowDresses.Contains (duckDresses [i]))
				toShowDresses.Add (duckDresses [i]);
		}
		
		List <Slot.Type> toShowDressesSlots = new List <Slot.Type> ();
		// The skin cannot be placed like other dresses. It is moved into toShowSkin and removed,
		// and i is stepped back so the next element is not skipped. If several skins appear, the
		// last one wins.
		for (int i = 0; i < toShowDresses.Count; i ++) {
			if (toShowDresses [i].slotType == Slot.Type.skin) {
				toShowSkin = toShowDresses [i] as Skin;
				toShowDresses.RemoveAt (i);
				i --;
			} else 
				toShowDressesSlots.Add (toShowDresses [i].slotType);	
		}

		// Walks every Slot.Type value and records both the default and the worn dress for each
		// slot, keeping skins apart from the lists.
		Slot.Type[] slots = (Slot.Type [])Enum.GetValues (typeof (Slot.Type));

		for (int i = 0; i < slots.Length; i ++) {
			Dress dress = Duck.Instance ().GetDefaultDress (slots [i]);
			if (dress != null) {
				if (dress.slotType == Slot.Type.skin)
					defaultSkin = dress as Skin;
				else
					defaultDresses.Add (dress);
			}
			dress = Duck.Instance ().GetDress (slots [i]);
			if (dress != null) {
				if (dress.slotType == Slot.Type.skin)
					currentSkin = dress as Skin;
				else
					currentDresses.Add (dress);
			}
		}

		// The comparison is against prefab because defaultDresses holds prefabs, while
		// currentDresses holds placed instances. Each non-default item fades out. If the hint
		// shows nothing in that slot, the slot's default dress, where it has one, is shown instead
		// so the slot is not left empty.
		for (int i = 0; i < currentDresses.Count; i ++) {
			if (!defaultDresses.Contains (currentDresses [i].prefab)) {
				toHideDresses.Add (currentDresses [i]);
				Dress defaultDress = Duck.Instance ().GetDefaultDress (currentDresses [i].slotType);
				if (!toShowDressesSlots.Contains (currentDresses [i].slotType) && defaultDress != null) {
					toShowDresses.Add (defaultDress);
					toShowDressesSlots.Add (currentDresses [i].slotType);
				}
			} 
		}

		// A dress carrying ChangeDress is swapped for its ChangeDress.dress, and so is every entry
		// in that same slot. For example, if a hat carries ChangeDress pointing to another hat,
		// the hint places the other hat.
		for (int i = 0; i < toShowDresses.Count; i ++) {
			ChangeDress changeDress = toShowDresses [i].GetComponent <ChangeDress> ();
			if (changeDress == null)
				continue;
			for (int j = 0; j < toShowDresses.Count; j ++) {
				if (toShowDresses [j].slotType == changeDress.dress.slotType)
					toShowDresses [j] = changeDress.dress;
			}
		}

		List <Dress> toShowDefaultDresses = new List <Dress> ();
		// Default items are split off because they fade to full opacity, while other shown items
		// only reach blendMax.
		for (int i = 0; i < toShowDresses.Count; i ++) {
			if (defaultDresses.Contains (toShowDresses [i])) {
				toShowDefaultDresses.Add (toShowDresses [i]);
				toShowDresses.RemoveAt (i);
				i --;
			}
		}

		currentSkin = Duck.Instance ().GetDress (Slot.Type.skin) as Skin;

		List <Dress> toShowDressesInstances = new List <Dress> ();
		// Copies start at alpha 0 so the first loop can fade them in. Instances that PlaceDress
		// returns as null are not tracked or destroyed.
		for (int i = 0; i < toShowDresses.Count; i ++) {
			Dress dressInstance = Duck.Instance().PlaceDress (toShowDresses [i]);
			if (dressInstance != null) {
				dressInstance.gameObject.name += "ToShow";
				toShowDressesInstances.Add (dressInstance);
				SpriteRenderer spriteRenderer = dressInstance.GetComponent <SpriteRenderer> ();
				if (spriteRenderer != null) {
					toShowDressesSprites.Add (spriteRenderer);
					Color color = spriteRenderer.color;
					color.a = 0;
					spriteRenderer.color = color;
				}
			}
		}

		List <Dress> toShowDefaultDressesInstances = new List <Dress> ();
		List <SpriteRenderer> toShowDefaultDressesSprites = new List <SpriteRenderer> ();
		for (int i = 0; i < toShowDefaultDresses.Count; i ++) {
			Dress dressInstance = Duck.Instance().PlaceDress (toShowDefaultDresses [i]);
			if (dressInstance != null) {
				dressInstance.gameObject.name += "ToShow";
				toShowDefaultDressesInstances.Add (dressInstance);
				SpriteRenderer spriteRenderer = dressInstance.GetComponent <SpriteRenderer> ();
				if (spriteRenderer != null) {
					toShowDefaultDressesSprites.Add (spriteRenderer);
					Color color = spriteRenderer.color;
					color.a = 0;
					spriteRenderer.color = color;
				}
			}
		}

		// Worn items are faded in place rather than copied, so their sprites are collected
		// directly.
		for (int i = 0; i < toHideDresses.Count; i ++) {
			Dress dress = toHideDresses [i];
			if (dress != null) {
				SpriteRenderer spriteRenderer = dress.GetComponent <SpriteRenderer> ();
				if (spriteRenderer != null) {
					toHideDressesSprites.Add (spriteRenderer);
				}
			}
		}

		List <MaskedSprite> maskedSprites = new List <MaskedSprite> ();
		for (int i = 0; i < toShowDressesInstances.Count; i ++) {
			MaskedSprite maskedSprite = toShowDressesInstances [i].GetComponent <MaskedSprite> ();
			if (maskedSprite != null) {
				maskedSprites.Add (maskedSprite);
			}

		}
		for (int i = 0; i < toShowDefaultDressesInstances.Count; i ++) {
			MaskedSprite maskedSprite = toShowDefaultDressesInstances [i].GetComponent <MaskedSprite> ();
			if (maskedSprite != null) {
				maskedSprites.Add (maskedSprite);
			}

		}
		for (int i = 0; i < toHideDresses.Count; i ++) {
			MaskedSprite maskedSprite = toHideDresses [i].GetComponent <MaskedSprite> ();
			if (maskedSprite != null) {
				maskedSprites.Add (maskedSprite);
			}
		}
		// Masked sprites of all worn items also get the skin blend. Only this loop checks for
		// entries already in the list.
		for (int i = 0; i < currentDresses.Count; i ++) {
			MaskedSprite maskedSprite = currentDresses [i].GetComponent <MaskedSprite> ();
			if (maskedSprite != null && !maskedSprites.Contains (maskedSprite)) {
				maskedSprites.Add (maskedSprite);
			}
		}
		// With no skin in the target, the skin blend goes toward the default skin.
		if (toShowSkin == null)
			toShowSkin = defaultSkin;
		List <MaskedSprite2> maskedSprites2 = new List <MaskedSprite2> ();
		for (int i = 0; i < maskedSprites.Count; i ++) {
			maskedSprites2.Add (maskedSprites [i].gameObject.AddComponent <MaskedSprite2> ());
			maskedSprites2 [i].material = maskedMat;
			maskedSprites2 [i].SetSkin (currentSkin.skin, toShowSkin.skin, 0, null);
		}

		// Fade-in takes about one second of frame time as blend drops from 1 to 0. At blend 0.25,
		// hidden items sit at alpha 0.25, shown items at 0.8 × 0.75 = 0.6, and shown defaults at
		// 0.75.
		float blendMax = 0.8f;
		float blend = 1;
		while (blend > 0) {
			blend -= Time.deltaTime;

			// Clamping keeps the final frame exactly at 0, so hidden items end fully transparent.
			if (blend < 0)
				blend = 0;

			for (int i = 0; i < toHideDressesSprites.Count; i ++) {
				if (toHideDressesSprites [i] == null)
					continue;
				Color color = toHideDressesSprites [i].color;
				color.a = blend;
				toHideDressesSprites [i].color = color;
			}

			for (int i = 0; i < toShowDressesSprites.Count; i ++) {
				Color color = toShowDressesSprites [i].color;
				color.a = blendMax * (1 - blend);
				toShowDressesSprites [i].color = color;
			}
			for (int i = 0; i < maskedSprites2.Count; i ++) {
				maskedSprites2 [i].SetBlend (blendMax * (1 - blend));
			}
			for (int i = 0; i < toShowDefaultDressesSprites.Count; i ++) {
				Color color = toShowDefaultDressesSprites [i].color;
				color.a = 1 - blend;
				toShowDefaultDressesSprites [i].color = color;
			}

			yield return null;
		}
		// The flicker phase starts from the value the fade-in ended on: shown items at 0.8.
		blend = blendMax;
		
		float timeCount = 0;
		float delta = 0;
		// This phase flickers for about two seconds. delta is a slow random drift that pulls back
		// toward zero. At delta 0 it moves within ±0.001. At delta 0.02 the range becomes [−0.002,
		// 0], so it can only fall back.
		while (timeCount < 2) {
			timeCount += Time.deltaTime;
			
			float driftMin = -0.001f * (1 + (delta / 0.02f));
			float driftMax = 0.001f * (1 - (delta / 0.02f));
			
			delta += UnityEngine.Random.Range(driftMin, driftMax);

			float bandMin = 0.3f;
			float bandMax = 0.99f;
			float bandMid = (bandMin + bandMax) / 2;
			// With bandMid 0.645, the step range is delta ± 0.07 at the middle. At blend 0.99 it
			// becomes [2(delta − 0.07), 0], which only moves down. At blend 0.3 it becomes [0,
			// 2(delta + 0.07)], which only moves up. blend is not clamped, so it can overshoot the
			// band slightly.
			float stepMin = (delta - 0.07f) * (1 + ((blend - bandMid) / (bandMid - bandMin)));
			float stepMax = (delta + 0.07f) * (1 + ((blend - bandMid) / (bandMid - bandMax)));
			blend += UnityEngine.Random.Range(stepMin, stepMax);
			// Only the shown copies and the skin blend flicker. Hidden items stay at 0 and shown
			// defaults stay at full opacity.
			for (int i = 0; i < toShowDressesSprites.Count; i ++) {
				Color color = toShowDressesSprites [i].color;
				color.a = blend;
				toShowDressesSprites [i].color = color;
			}
			for (int i = 0; i < maskedSprites2.Count; i ++) {
				maskedSprites2 [i].SetBlend (blend);
			}
			yield return null;
		}
		timeCount = 0;
		// A one-second reverse fade. Hidden items return to alpha 1, and shown copies fade from
		// wherever the flicker left blend down to 0. timeCount is clamped to 1 so the last frame
		// lands exactly.
		while (timeCount < 1) {
			timeCount += Time.deltaTime;
			if (timeCount > 1)
				timeCount = 1;
			for (int i = 0; i < toHideDressesSprites.Count; i ++) {
				// Hidden items are live outfit objects and may be destroyed during the hint, and
				// Unity's null check catches them.
				if (toHideDressesSprites [i] == null)
					continue;
				Color color = toHideDressesSprites [i].color;
				color.a = timeCount;
				toHideDressesSprites [i].color = color;
			}
			
			for (int i = 0; i < toShowDressesSprites.Count; i ++) {
				Color color = toShowDressesSprites [i].color;
				color.a = blend * (1 - timeCount);
				toShowDressesSprites [i].color = color;
			}

			for (int i = 0; i < toShowDefaultDressesSprites.Count; i ++) {
				Color color = toShowDefaultDressesSprites [i].color;
				color.a = 1 - timeCount;
				toShowDefaultDressesSprites [i].color = color;
			}

			for (int i = 0; i < maskedSprites2.Count; i ++) {
				maskedSprites2 [i].SetBlend (blend * (1 - timeCount));
			}
			
			yield return null;
		}

		// Only the temporary copies and the added MaskedSprite2 components are destroyed. The real
		// worn items were only faded and are still in place.
		for (int i = 0; i < toShowDressesInstances.Count; i ++) {
			Destroy (toShowDressesInstances [i].gameObject);
		}
		for (int i = 0; i < toShowDefaultDressesInstances.Count; i ++) {
			Destroy (toShowDefaultDressesInstances [i].gameObject);
		}
		for (int i = 0; i < maskedSprites2.Count; i ++) {
			Destroy (maskedSprites2 [i]);
		}
		for (int i = 0; i < maskedSprites.Count; i ++) {
			maskedSprites [i].inited = false;
		}
		// waiting is cleared only after DressUp, so actions stay blocked until the duck is dressed
		// again.
		Duck.Instance ().DressUp ();
		waiting = false;
	}
}
