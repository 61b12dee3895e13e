/*
 * Runs the boom step. StartBoomStep adds a round tap button to the duck and starts the floating
 * loop, and a tap calls Boom. BoomStep waits for that tap, pays boomCost, then plays the state
 * frames. EndBoomStep shifts the duck and its shadow six units left. The booming flag links
 * Update, the tap and the menu checker, which refuses showMenu while it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoomController : MonoBehaviour
{
	
	public AnimationCurve floatAnim;
	public List<DuckAnimState> states;
	
	private float timer;
	private Duck duck;
	public Transform shadow;
	private SpriteButton button;
	public GameObject numberPrefab;
	public AudioClip boomSound;
	public int boomCost;
	private bool boom;
	private bool booming;
	
	[SerializeField]
	private float animLength = 1f;
	public float frameTime = 0.1f;

	void Start()
	{

		duck = Duck.Instance();

		if (animLength < 0.01f)
			animLength = 0.01f;

		GameAction.AddChecker(GameAction.Type.showMenu, AllowOpenMenu);
	}
	
	void Update()
	{
		if (!booming)
			return;
		
		timer += Time.deltaTime;
		// Wraps the timer back into range so the curve loops; with animLength 1 a timer of 2.3
		// becomes 1.3, then 0.3. Start keeps animLength at 0.01 or more, so the loop ends.
		while (timer > animLength)
			timer -= animLength;
		
		var pos = duck.transform.position;
		float y = floatAnim.Evaluate(timer / animLength);
		
		// The curve value is an offset above a fixed height of -1.25.
		pos.y = -1.25f + y;
		
		duck.transform.position = pos;
	}

	private void Boom()
	{
		boom = true;
		booming = false;

		AudioPlayer.Instance().Play(boomSound);

		Instantiate(numberPrefab, duck.transform.position + Vector3.up * 2.48f,
		                        Quaternion.identity);

		Destroy(button);
		
		shadow.gameObject.SetActive(false);
	}

	public void StartBoomStep()
	{

		GameController.Instance().DisableTapButton();

		button = duck.gameObject.AddComponent<SpriteButton>();
		button.shape = SpriteButton.ColliderShape.circle;
		button.size = new Vector2(1.9f, 1.9f);
		button.pos = new Vector2(0.0f, 2.48f);
		if (button.onDown == null)
			button.onDown = new UnityEngine.Events.UnityEvent();
		button.onDown.AddListener(Boom);

		button.SetActionType(GameAction.Type.boom);

		timer = 0f;
		boom = false;
		booming = true;
	}

	public void EndBoomStep()
	{
		booming = false;

		GameAction.TriggerAction(GameAction.Type.duckBoomed);

		duck.transform.position += 6.0F * Vector3.left;
		shadow.transform.position += 6.0F * Vector3.left;

		shadow.gameObject.SetActive(true);
	}

	public IEnumerator BoomStep()
	{
		while (!boom)
			yield return null;

		GameController.Instance().AddMoney(boomCost);

		Duck.Instance().UndressAll();

		int i = 0;
		while (i < states.Count)
		{
			Duck.Instance().ApplyState(states[i]);
			yield return new WaitForSeconds(frameTime);
			i++;
		}
	}

	bool AllowOpenMenu(GameAction.Type actionType, List<object> parameters)
	{
		return !booming;
	}
}
