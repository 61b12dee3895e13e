/*
 * Saves the current pose of this object and all its descendants so it can be restored later. Copy
 * walks the hierarchy breadth-first into one list, then fills parallel lists with each transform's
 * world position, world rotation and local scale, and with the sprite of every SpriteRenderer it
 * finds. Paste writes those saved values back by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HierarchyState: MonoBehaviour {
	private bool							copied = false;
	
	private List<Transform>					transforms 	= new List<Transform>();
	private List<Vector3>					positions 	= new List<Vector3>();
	private	List<Quaternion>				rotations 	= new List<Quaternion>();
	private List<Vector3>					scales 		= new List<Vector3>();
	
	private	List<SpriteRenderer>			sRenderers 	= new List<SpriteRenderer>();
	private	List<Sprite>					sprites 	= new List<Sprite>();
	
	/// <summary>
	/// Objects added to the hierarchy after this call are not in the snapshot, so Paste leaves them
	/// untouched.
	/// </summary>
	public void Copy() {
		transforms.Clear();
		transforms.Add(transform);
		for(int i = 0; i < transforms.Count; i ++) {
			Transform currTransform = transforms[i];
			for(int j = 0; j < currTransform.childCount; j ++) {
				Transform child = currTransform.GetChild(j);
				if (transforms.Contains(child)) continue;
				transforms.Add(child);
			}
		}
		
		// Entry i in positions, rotations and scales belongs to transforms[i], and sprites[i]
		// belongs to sRenderers[i]. Paste depends on this pairing.
		positions.Clear();
		rotations.Clear();
		scales.Clear();
		for(int i = 0; i < transforms.Count; i ++) {
			positions.Add (transforms[i].position);
			rotations.Add (transforms[i].rotation);
			scales.Add (transforms[i].localScale);
		}
		
		sRenderers.Clear();
		sprites.Clear();
		for(int i = 0; i < transforms.Count; i ++) {
			SpriteRenderer sr = transforms[i].GetComponent<SpriteRenderer>();
			if (sr == null) continue;
			sRenderers.Add (sr);
			sprites.Add (sr.sprite);
		}

		copied = true;
	}
	
	public void Paste() {
		// Nothing is restored until Copy has run at least once.
		if (!copied) return;
		for(int i = 0; i < transforms.Count; i ++) {
			transforms[i].position = positions[i];
			transforms[i].rotation = rotations[i];
			transforms[i].localScale = scales[i];
		}
		for(int i = 0; i < sRenderers.Count; i ++) {
			sRenderers[i].sprite = sprites[i];
		}
	}
}
