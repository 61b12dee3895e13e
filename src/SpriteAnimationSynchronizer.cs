using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class, which synchronized all ISpriteAnimationSynchronized Animators
/// </summary>
public class SpriteAnimationSynchronizer : MonoSingleton<SpriteAnimationSynchronizer>
{
	private List<ISpriteAnimationSynchronized> animators = new List<ISpriteAnimationSynchronized>();

	//Sprite rotation speed per second
	public float speed = 1f; 

	//Max animation frames (expandable)
	public int frames = 3; 

	private float timer = 0; //Frame counter
	private int currFrame = 0;

	void Update()
	{
		// With speed 1 a frame advances once per second; at speed 3 it advances every third of a
		// second.
		timer += speed * Time.deltaTime;
		if (timer >= 1)
		{
			// frames must be above zero or the modulo throws.
			currFrame = (currFrame + 1) % frames;
			for (int i = 0; i < animators.Count; i++)
			{
				animators[i].SetSprite(currFrame);
			}

			// Only one frame is advanced per Update even if several seconds of time piled up; the
			// extra time is dropped.
			while (timer >= 1)
			{
				timer -= 1;
			}
		}
	}

	/// <summary>
	/// Adds the animator to synchronized sprites: Makes sprite change, when animation's sprite is changed
	/// or shows the current frame, when the object was set in ISpriteAnimationSynchronized collection
	/// </summary>
	/// <param name="animator">Animator.</param>
	public void Add(ISpriteAnimationSynchronized animator)
	{
		if (!animators.Contains(animator))
		{
			animators.Add(animator);
		}
		else
		{
			Debug.Log("Already exists " + animator);
		}
	}

	/// <summary>
	/// Removes the animator from synchronized sprites: Sprite will not change now.
	/// </summary>
	/// <param name="animator">Animator.</param>
	public void Remove(ISpriteAnimationSynchronized animator)
	{
		if (animators.Contains(animator))
		{
			animators.Remove(animator);
		}
	}
}
