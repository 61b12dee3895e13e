using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimator : MonoBehaviour, ISpriteAnimationSynchronized
{
	private SpriteRenderer sr;

	public bool synchronized = true;

	public List<Sprite> sprites;

	//Highest animation's frame, that was done
	private int currFrame = -1;

	//Callback on n frames expired
	Action onNFramesChanged;
	int counter = 0;

	private void Awake()
	{
		sr = GetComponent<SpriteRenderer>();
	}

	void Start()
	{
		SpriteAnimationSynchronizer.Instance().Add(this);
	}

	/// <summary>
	/// Sets the sprite collection.
	/// </summary>
	/// <param name="list">Sprites</param>
	public void SetSprites(List<Sprite> list)
	{
		sprites.Clear();
		if (list != null)
		{
			sprites.AddRange(list);
		}
		
		SetSprite(0);
	}

	/// <summary>
	/// Sets the sprite.
	/// </summary>
	/// <param name="s">Index of sprite</param>
	public void SetSprite(int s)
	{
		if (!enabled)
		{
			return;
		}

		// The callback counts ticks, not shown sprites: the count still goes down when the index
		// is out of range, and a disabled component does not count.
		if (counter > 0)
		{
			counter--;
			if (counter <= 0 && onNFramesChanged != null)
			{
				onNFramesChanged();
			}
		}

		if (synchronized)
		{
			// Indexes beyond this animator's sprite count are skipped, leaving the previous sprite
			// shown, so animators with fewer frames freeze rather than throw.
			if (s < 0 || s >= sprites.Count)
			{
				return;
			}

			sr.sprite = sprites[s];
		}
		else
		{
			if (sprites.Count == 0)
			{
				return;
			}

			// currFrame starts at -1, so the first tick shows sprite 0.
			currFrame = (currFrame + 1) % sprites.Count;
			sr.sprite = sprites[currFrame];
		}
	}

	/// <summary>
	/// Handles number of sprite frames (animation frames probably):
	/// After n times setting the sprite, callback will be done
	/// </summary>
	/// <param name="n">N frames</param>
	/// <param name="callback">Callback.</param>
	public void SetCallback(int n, Action callback)
	{
		// With n of 0 or less the callback never fires.
		counter = n;
		onNFramesChanged = callback;
	}

	private void OnDestroy()
	{
		SpriteAnimationSynchronizer.Instance().Remove(this);
	}
}
