/*
 * Runs a short scripted tutorial for one task. An integer step advances through game action
 * events, and the component limits which actions the player may take. A launch of the matching
 * task shows the fish and hand (step 1), the first think bubble moves to step 2, and hiding it
 * triggers the move animation (step 3). While allowedActions is non-empty, IsActionAllowed,
 * registered as a global checker, rejects anything not listed. Show plays a hint that fades the
 * duck's worn dresses into a flickering preview of the task's dresses and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestTutorial : MonoBehaviour
{
	public Transform arm;
	public Animator anim;

	public Task task;
	public List<Dress> dresses;
	public Skin skin;
	public List<Dress> whiteDresses;
	public Skin whiteSkin;

	public Fish fish;
	public GameObject hand;

	int step = 0;

	/// <summary>
	/// An empty list means no restriction (see IsActionAllowed); GameAction.Type.none in it also
	/// marks the hint coroutine as running.
	/// </summary>
	List<GameAction.Type> allowedActions = new List<GameAction.Type>();

	List<Dress> dressed = new List<Dress>();
	List<Dress> quest = new List<Dress>();
	List<Dress> white = new List<Dress>();

	List<SpriteRenderer> dressedSprites = new List<SpriteRenderer>();
	List<SpriteRenderer> questSprites = new List<SpriteRenderer>();
	List<SpriteRenderer> whiteSprites = new List<SpriteRenderer>();

	public Image btnHorse;

	Skin currentSkin;

	void Start()
	{	
		// The component survives only when its task is the current one; otherwise it removes
		// itself before dimming the horse button or registering any listener.
		if(Tasker.Instance().GetCurrentTask() != task)
		{
			Destroy(gameObject);
			return;
		}

		btnHorse.raycastTarget = false;

		Color c = Color.white;
		c.a = 0.4f;
		btnHorse.color = c;

		hand.SetActive(false);
		GameAction.AddListener(GameAction.Type.taskLaunched, OnTaskLaunched);
		GameAction.AddListener(GameAction.Type.hideThink, OnThinkHided);
		GameAction.AddListener(GameAction.Type.showThink, OnThinkShow);
		GameAction.AddListener(GameAction.Type.taskFinished, OnTaskFinished);

		GameAction.AddChecker(IsActionAllowed);
	}

	private void OnThinkHided(List<object> parameters)
	{
		if(step == 2)
		{	
			anim.SetTrigger("move");

			step++;
		}
	}

	private void OnThinkShow(List<object> parameters)
	{
		if(step == 1)
		{
			step++;

			fish.Hide(true);

			allowedActions.Add(GameAction.Type.giraffe);

			hand.SetActive(false);

			allowedActions.Clear();
		}
	}

	private void OnTaskLaunched(List<object> parameters)
	{
		if(parameters.Count < 1)	
				return;

		Task t = (Task)parameters[0];
		
		if(t == null)
			return;

		// Only the first launch of this task starts the tutorial: ShowFish moves step from 0 to 1,
		// so later launches do nothing here.
		if(t == task && step == 0)
			ShowFish();
	}

	void ShowFish()
	{	
		allowedActions.Add(GameAction.Type.showThink);
		allowedActions.Add(GameAction.Type.fishSlap);
		allowedActions.Add(GameAction.Type.hideMenu);

		fish.Show();

		hand.SetActive(true);

		step++;
	}

	/// <summary>
	/// With allowedActions [showThink, fishSlap, hideMenu], showThink passes if GameAction.Allowed
	/// also passes, while any other type is refused; refusals other than fishSlap and giraffe also
	/// call Bearm.Instance().Do().
	/// </summary>
	bool IsActionAllowed(GameAction.Type actionType, List<object> parameters)
	{
		if(allowedActions == null)
			return true;

		if(allowedActions.Count == 0)
			return true;

		if(!GameAction.Allowed(actionType, parameters) || !allowedActions.Contains(actionType))
		{
			if(actionType != GameAction.Type.fishSlap && actionType != GameAction.Type.giraffe)
				Bearm.Instance().Do();
			
			return false;
		}
		
		return true;
	}

	void OnTaskFinished(List<object> parameters)
	{
		anim.SetTrigger("move2");

		// Cleanup waits 1 s so the move2 animation can play.
		DefferedExecution.Instance().Execute(()=>{
			Destroy(gameObject);
			// Listeners and the checker are removed only inside this callback, so events during
			// the one-second wait still reach the handlers; Destroy takes effect at the end of the
			// frame, so the lines after it still run.
			GameAction.RemoveListener(GameAction.Type.taskLaunched, OnTaskLaunched);
			GameAction.RemoveListener(GameAction.Type.hideThink, OnThinkHided);
			GameAction.RemoveListener(GameAction.Type.showThink, OnThinkShow);
			GameAction.RemoveListener(GameAction.Type.taskFinished, OnTaskFinished);
			GameAction.RemoveChecker(IsActionAllowed);

			btnHorse.raycastTarget = true;
			btnHorse.color = Color.white;
		}, 1);
 	}

	public void Show()
	{
		// A none entry means ShowCoroutine is still playing, so repeated calls are ignored until
		// it finishes.
		if(allowedActions != null && allowedActions.Contains(GameAction.Type.none))
			return;
		
		if(!GameAction.Allowed(GameAction.Type.showBunnyHint))
			return;

		StartCoroutine(ShowCoroutine());
	}

	IEnumerator ShowCoroutine()
	{
		// Adding none also makes the list non-empty, so while the hint plays IsActionAllowed
		// refuses every type not in the list.
		allowedActions.Add(GameAction.Type.none);

		dressed.Clear();
		quest.Clear();
		white.Clear();

		dressedSprites.Clear();
		questSprites.Clear();
		whiteSprites.Clear();

		// The worn skin is read first so it can be put back after the white and task skins are
		// applied for placing the copies.
		currentSkin = Duck.Instance().GetDress(Slot.Type.skin) as Skin;

		for(int i = 0; i<dresses.Count; ++i)
		{
			Dress d = Duck.Instance().GetDress(dresses[i].slotType);
			
			if(d != null)
			{
				dressed.Add(d);
				SpriteRenderer sr = d.GetComponent<SpriteRenderer>();

				if (sr != null)
				{
					dressedSprites.Add(sr);
				}
			}
		}

		Duck.Instance().ApplySkin(whiteSkin.skin);
		for(int i = 0; i<whiteDresses.Count; ++i)
		{
			Dress d = Duck.Instance().PlaceDress(whiteDresses[i]);
			
			if(d != null)
			{
				white.Add(d);

				SpriteRenderer sr = d.GetComponent<SpriteRenderer>();
				if (sr != null)
				{
					whiteSprites.Add(sr);
					// White copies sit 10 sorting steps lower and task copies 5 lower, and both
					// start fully transparent before the fades.
					sr.sortingOrder -= 10;
					Color c = sr.color;
					c.a = 0;
					sr.color = c;
				}
			}
		}

		Duck.Instance().ApplySkin(skin.skin);
		for(int i = 0; i<dresses.Count; ++i)
		{
			Dress d = Duck.Instance().PlaceDress(dresses[i]);
			
			if(d != null)
			{
				quest.Add(d);

				SpriteRenderer sr = d.GetComponent<SpriteRenderer>();
				if (sr != null)
				{
					questSprites.Add(sr);
					sr.sortingOrder -= 5;
					Color c = sr.color;
					c.a = 0;
					sr.color = c;
				}
			}
		}

		Duck.Instance().ApplySkin(currentSkin.skin);

		float qa = 0.8f;

		float q = 1;
		// Phase one lasts 1 second: worn dresses fade from 1 to 0, white copies from 0 to 1 and
		// task copies from 0 to qa, 0.8.
		while(q > 0)
		{
			q -= Time.deltaTime;
			if(q < 0)
				q = 0;

			for(int i = 0; i<dressedSprites.Count; ++i)
			{
				Color c = dressedSprites[i].color;
				c.a = q;
				dressedSprites[i].color = c;
			}

			for(int i = 0; i<whiteSprites.Count; ++i)
			{
				Color c = whiteSprites[i].color;
				c.a = 1-q;
				whiteSprites[i].color = c;
			}

			for(int i = 0; i<questSprites.Count; ++i)
			{
				Color c = questSprites[i].color;
				c.a = qa*(1-q);
				questSprites[i].color = c;
			}

			yield return null;
		}

		q = qa;

		float timer = 0;
		float pos = 0;

		while(timer < 2)
		{
			timer += Time.deltaTime;

			// pos is a slow random walk pulled back toward 0: at pos 0 the drift range is -0.001
			// to 0.001, at pos 0.02 it is -0.002 to 0.
			float driftMin = -0.001f*(1 + pos/0.02f);
			float driftMax = 0.001f*(1 - pos/0.02f);
			pos += UnityEngine.Random.Range(driftMin, driftMax);

			float bandMin = 0.3f;
			float bandMax = 0.99f;
			float bandMid = (bandMin+bandMax)/2;
			
			// The step range leans back toward the band middle 0.645: with pos 0, at q 0.3 it is 0
			// to 0.14 and at q 0.99 it is -0.14 to 0, so during the 2 seconds q keeps being pushed
			// back toward the band.
			float stepMin = (pos - 0.07f)*(1 + (q - bandMid)/(bandMid - bandMin));
			float stepMax = (pos + 0.07f)*(1 + (q - bandMid)/(bandMid - bandMax));
			q += UnityEngine.Random.Range(stepMin, stepMax);

			for(int i = 0; i<questSprites.Count; ++i)
			{
				Color c = questSprites[i].color;
				c.a = q;
				questSprites[i].color = c;
			}

			yield return null;
		}

		timer = 0;
		// Phase three lasts 1 second: worn dresses return to full alpha and task copies fade from
		// the last flicker value to 0.
		while(timer < 1)
		{
			timer += Time.deltaTime;
			if(timer > 1)
				timer = 1;

			for(int i = 0; i<dressedSprites.Count; ++i)
			{
				Color c = dressedSprites[i].color;
				c.a = timer;
				dressedSprites[i].color = c;
			}

			for(int i = 0; i<questSprites.Count; ++i)
			{
				Color c = questSprites[i].color;
				c.a = q*(1-timer);
				questSprites[i].color = c;
			}

			yield return null;
		}

		// The temporary copies are destroyed and DressUp is called before none is removed, so Show
		// stays blocked until cleanup is done.
		for(int i = 0; i<quest.Count; ++i)
		{
			Destroy(quest[i].gameObject);
		}

		for(int i = 0; i<white.Count; ++i)
		{
			Destroy(white[i].gameObject);
		}

		Duck.Instance().DressUp();

		allowedActions.Remove(GameAction.Type.none);
	}
	
	public void Hide()
	{
	}

	void OnEnable()
	{
		// When the component is enabled after its task has already launched, the tutorial jumps
		// straight to its final step and replays the move animation.
		if(Tasker.Instance().GetCurrentTask() == task && task.launched)
		{
			anim.SetTrigger("move");
			step = 3;
		}
	}

	public void Down()
	{
		anim.ResetTrigger("scaledown");
		anim.SetTrigger("scaleup");
	}

	public void Up()
	{
		anim.ResetTrigger("scaleup");
		anim.SetTrigger("scaledown");
	}
}
