/*
 * Lists the slot types used by dresses and the duck, and tags a GameObject with one of them.
 */
using UnityEngine;

public class Slot : MonoBehaviour 
{
	public enum Type
	{	
		duck,
		body,
		hair,
		legs,
		foot1,
		foot2,
		eyes,
		glasses,
		hat,
		back,
		neck,
		tail,
		wingItem,
		mouth,
		wing,
		chest,
		farter,
		shadow,
		skin,
		feet,
		boom,
		none,

		poo,
		fart,
		spit,

	}

	public Slot.Type type;
}
