/*
 * Converts between a Dress and an integer index, which is the dress's position within the
 * inspector list for its slot type. GetDressIndex picks the list by the dress's own slotType and
 * searches it. GetDress picks the list by the slot type it is given and indexes into it. The two
 * are inverses for any dress stored in the list of its own slot. Reordering a list in the
 * inspector shifts its positions, so an index obtained before the reorder resolves to a different
 * dress afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllDresses : MonoSingleton<AllDresses> {
	/// <summary>
	/// There is one list for each Slot.Type handled below. A dress is searched only in the list
	/// matching its own slotType, so a dress placed in another slot's list makes GetDressIndex
	/// return -1 for it.
	/// </summary>
	[SerializeField] private List<Dress> duckDresses;
	[SerializeField] private List<Dress> bodyDresses;
	[SerializeField] private List<Dress> hairDresses;
	[SerializeField] private List<Dress> legsDresses;
	[SerializeField] private List<Dress> foot1Dresses;
	[SerializeField] private List<Dress> foot2Dresses;
	[SerializeField] private List<Dress> eyesDresses;
	[SerializeField] private List<Dress> glassesDresses;
	[SerializeField] private List<Dress> hatDresses;
	[SerializeField] private List<Dress> backDresses;
	[SerializeField] private List<Dress> neckDresses;
	[SerializeField] private List<Dress> tailDresses;
	[SerializeField] private List<Dress> wingItemDresses;
	[SerializeField] private List<Dress> mouthDresses;
	[SerializeField] private List<Dress> wingDresses;
	[SerializeField] private List<Dress> chestDresses;
	[SerializeField] private List<Dress> farterDresses;
	[SerializeField] private List<Dress> shadowDresses;
	[SerializeField] private List<Dress> skinDresses;

	/// <summary>
	/// The dress must not be null, because its slotType is read first. The result is the first
	/// position found by IndexOf. For example, if hatDresses holds A, B and C, hat B gives 1, and a
	/// hat missing from that list gives -1.
	/// </summary>
	public int GetDressIndex (Dress dress) {
		switch (dress.slotType) {
		case Slot.Type.duck:
			return duckDresses.IndexOf(dress);
		case Slot.Type.body:
			return bodyDresses.IndexOf(dress);
		case Slot.Type.hair:
			return hairDresses.IndexOf(dress);
		case Slot.Type.legs:
			return legsDresses.IndexOf(dress);
		case Slot.Type.foot1:
			return foot1Dresses.IndexOf(dress);
		case Slot.Type.foot2:
			return foot2Dresses.IndexOf(dress);
		case Slot.Type.eyes:
			return eyesDresses.IndexOf(dress);
		case Slot.Type.glasses:
			return glassesDresses.IndexOf(dress);
		case Slot.Type.hat:
			return hatDresses.IndexOf(dress);
		case Slot.Type.back:
			return backDresses.IndexOf(dress);
		case Slot.Type.neck:
			return neckDresses.IndexOf(dress);
		case Slot.Type.tail:
			return tailDresses.IndexOf(dress);
		case Slot.Type.wingItem:
			return wingItemDresses.IndexOf(dress);
		case Slot.Type.mouth:
			return mouthDresses.IndexOf(dress);
		case Slot.Type.wing:
			return wingDresses.IndexOf(dress);
		case Slot.Type.chest:
			return chestDresses.IndexOf(dress);
		case Slot.Type.farter:
			return farterDresses.IndexOf(dress);
		case Slot.Type.shadow:
			return shadowDresses.IndexOf(dress);
		case Slot.Type.skin:
			return skinDresses.IndexOf(dress);
		// A slot type with no list here ends at -1, the same result as an absent dress.
		default:
			break;
		}

		return -1;
	}

	/// <summary>
	/// Returns null for a negative index, an index past the end, or a slot type with no list. With
	/// three hat dresses, indices 0 to 2 return them and -1 or 3 return null.
	/// </summary>
	public Dress GetDress (int i, Slot.Type slotType) {
		switch (slotType) {
		case Slot.Type.duck:
			if (i >= 0 && i < duckDresses.Count) return duckDresses[i];
			break;
		case Slot.Type.body:
			if (i >= 0 && i < bodyDresses.Count) return bodyDresses[i];
			break;
		case Slot.Type.hair:
			if (i >= 0 && i < hairDresses.Count) return hairDresses[i];
			break;
		case Slot.Type.legs:
			if (i >= 0 && i < legsDresses.Count) return legsDresses[i];
			break;
		case Slot.Type.foot1:
			if (i >= 0 && i < foot1Dresses.Count) return foot1Dresses[i];
			break;
		case Slot.Type.foot2:
			if (i >= 0 && i < foot2Dresses.Count) return foot2Dresses[i];
			break;
		case Slot.Type.eyes:
			if (i >= 0 && i < eyesDresses.Count) return eyesDresses[i];
			break;
		case Slot.Type.glasses:
			if (i >= 0 && i < glassesDresses.Count) return glassesDresses[i];
			break;
		case Slot.Type.hat:
			if (i >= 0 && i < hatDresses.Count) return hatDresses[i];
			break;
		case Slot.Type.back:
			if (i >= 0 && i < backDresses.Count) return backDresses[i];
			break;
		case Slot.Type.neck:
			if (i >= 0 && i < neckDresses.Count) return neckDresses[i];
			break;
		case Slot.Type.tail:
			if (i >= 0 && i < tailDresses.Count) return tailDresses[i];
			break;
		case Slot.Type.wingItem:
			if (i >= 0 && i < wingItemDresses.Count) return wingItemDresses[i];
			break;
		case Slot.Type.mouth:
			if (i >= 0 && i < mouthDresses.Count) return mouthDresses[i];
			break;
		case Slot.Type.wing:
			if (i >= 0 && i < wingDresses.Count) return wingDresses[i];
			break;
		case Slot.Type.chest:
			if (i >= 0 && i < chestDresses.Count) return chestDresses[i];
			break;
		case Slot.Type.farter:
			if (i >= 0 && i < farterDresses.Count) return farterDresses[i];
			break;
		case Slot.Type.shadow:
			if (i >= 0 && i < shadowDresses.Count) return shadowDresses[i];
			break;
		case Slot.Type.skin:
			if (i >= 0 && i < skinDresses.Count) return skinDresses[i];
			break;
		default:
			break;
		}

		return null;
	}
}
