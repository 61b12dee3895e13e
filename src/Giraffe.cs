/*
 * Every 60–360 seconds, once the giraffe action is allowed, moves in from a random side, eases to
 * a point just inside the screen edge, pauses about two seconds and eases back out. Break toasts
 * it: it swaps every animation sprite, spawns the prefabs, adds money and fires giraffeToasted.
 * The breaking flag cuts the entry and the pause short, and the sprites are restored at the end of
 * that pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Giraffe : MonoBehaviour
{
	public Sprite toasted;
	public AudioClip blablabla;
	public AudioClip wilhelmScream;

	Vector3 startPosition;
	Vector3 targetPos;
	Vector3 currVelocity ;

	SpriteAnimator sa;
	SpriteRenderer sr;

	public GameObject[] prefabs;

	float posX;
	float endPosX;

	void Start()
	{
		sa = GetComponent<SpriteAnimator>();
		sr = GetComponent<SpriteRenderer>();

		// Screen width times orthographic size over height is half the view width in world units.
		// posX sits 1.5 units outside that and endPosX 0.8 inside; for example, size 5 at
		// 1920x1080 gives 8.89, so posX is 10.39 and endPosX 8.09.
		posX = 1.5f + Screen.width * Camera.main.orthographicSize / Screen.height;
		endPosX = -0.8f + Screen.width * Camera.main.orthographicSize / Screen.height;

		transform.position = new Vector3(-posX, Random.Range(1.5f, 2.5f), 0);

		StartCoroutine(Cycle());
	}

	IEnumerator Cycle()
	{
		while (true)
		{
			touched = false;

			yield return new WaitForSeconds(Random.Range(60f, 360f));
			
			// While the action is vetoed, it checks again every 10 seconds.
			while (!Game.GameAction.Allowed(Game.GameAction.Type.giraffe))
				yield return new WaitForSeconds(10);

			AudioPlayer.Instance().Play(blablabla);

			if (Random.Range(0f, 1f) < 0.5f)
			{
				startPosition = new Vector3(-posX, Random.Range(1.5f, 2.5f), 0);
				targetPos = startPosition;
				targetPos.x = -endPosX;
				transform.rotation = Quaternion.Euler(0, 0, -90);
			}
			else
			{
				startPosition = new Vector3(posX, Random.Range(1.5f, 2.5f), 0);
				targetPos = startPosition;
				targetPos.x = endPosX;
				transform.rotation = Quaternion.Euler(0, 0, 90);
			}

			transform.position = startPosition;
		
			currVelocity = Vector3.zero;

			while (!breaking && Vector3.Distance(transform.position, targetPos) > 0.1f)
			{
				transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref currVelocity, 0.5f);

				yield return null;
			}

			// Twenty waits of 0.1 seconds make the roughly two-second pause, but once breaking is
			// set each remaining pass returns at once.
			for (int i = 0; i < 20; i++)
			{
				if (!breaking)
					yield return new WaitForSeconds(0.1f);
			}

			if (breaking)
				yield return new WaitForSeconds(0.5f);

			float speed = 0.2f;

			if (breaking)
				speed = 0.2f;
			
			targetPos = startPosition;

			currVelocity = Vector3.zero;

			// It always retreats to its start position, whether broken or not.
			while (Vector3.Distance(transform.position, targetPos) > 0.1f)
			{
				transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref currVelocity, speed);

				yield return null;
			}

			AudioPlayer.Instance().Stop(blablabla);

			if (breaking)
			{
				breaking = false;


				// Puts back the sprites that Break saved.
				for (int i = 0; i < sa.sprites.Count; i++)
					sa.sprites [i] = stored [i];
			}
		}
	}

	bool touched;
	bool breaking;

	List<Sprite> stored = new List<Sprite>();

	public int addMoney = 3;

	/// <summary>
	/// touched blocks repeat breaks until the next pass of Cycle resets it.
	/// </summary>
	public void Break()
	{
		if (touched)
			return;

		touched = true;

		AudioPlayer.Instance().Stop(blablabla);
		AudioPlayer.Instance().Play(wilhelmScream);

		sr.sprite = toasted;

		stored.Clear();

		for (int i = 0; i < sa.sprites.Count; i++)
		{	
			stored.Add(sa.sprites [i]);

			sa.sprites [i] = toasted;
		}

		for (int i = 0; i < prefabs.Length; i++)
		{	
			Instantiate(prefabs [i], transform.position, Quaternion.identity);
		}

		GameController.Instance().AddMoney(addMoney);

		breaking = true;

		Game.GameAction.TriggerAction(Game.GameAction.Type.giraffeToasted);
	}
}
