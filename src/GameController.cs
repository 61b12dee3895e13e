/*
 * Keeps the player's current food collection of up to three slots, the money balance held by
 * CMoney, and the count of unlocked foods, and it handles purchase callbacks. Init restores state
 * from PlayerPrefs. Unlock flags raise the base of 3 foods, and the saved slots are replayed
 * through Eat with init set, which silences sounds and delayed animations. Eat fills and saves the
 * slots; when the third one fills, it announces combinationCollected and swaps the tap button for
 * the new-dress button. NewDress then uses up the triplet and empties the slots. A registered
 * checker vetoes showMenu while all three slots are full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game;


public class GameController : MonoSingleton<GameController>
{
	public SpriteButton tapButton;
	public SpriteButton newDressButton;

	public Animator clouds;
	public Animator clouds2;

	public GameObject spitAnim;
	public AudioClip spitSound;

	public GameObject heartAnim;

	public AudioClip mainTheme;
	public AudioClip eatSound;

	public Text lblLog;

	/// <summary>
	/// Reads and writes go straight through CMoney every time; nothing is cached here.
	/// </summary>
	int money
	{
		get
		{
			return CMoney.GetMoney();
		}
		set
		{
			CMoney.SetMoney(value);
		}
	}

	/// <summary>
	/// Starts at 3 and rises by one for each unlock flag saved in PlayerPrefs.
	/// </summary>
	[HideInInspector]
	public int avaliableFoods = 3; 

	protected override void Init()
	{
		// Appends each log message and its stack trace to lblLog; the handler is never removed.
		Application.logMessageReceived += (string condition, string stackTrace, LogType type) =>
		{
			lblLog.text += condition + "\n" + stackTrace;
		};

		// -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on.
		Screen.sleepTimeout = -1;

		base.Init();

		// Fires before state is restored, so listeners still see empty slots and 3 available
		// foods.
		GameAction.TriggerAction(GameAction.Type.gameLoaded);

		ShowTapButton();

		avaliableFoods = 3;

		// For example, with flyLock and dragon saved but not ant, avaliableFoods ends at 5.
		if (PlayerPrefs.GetInt("flyLock", 0) == 1)
			avaliableFoods++;

		if (PlayerPrefs.GetInt("dragon", 0) == 1)
			avaliableFoods++;

		if (PlayerPrefs.GetInt("ant", 0) == 1)
			avaliableFoods++;

		// Replays saved slots colectionNum1 through colectionNumN and skips missing entries (-1);
		// with three saved entries, Eat also fires combinationCollected and hides the menu again.
		int count = PlayerPrefs.GetInt("colect", 0);

		for (int i = 0; i < count; i++)
		{
			int type = PlayerPrefs.GetInt("colectionNum" + (i + 1), -1);

			if (type >= 0)
				Eat(AllFoods.Instance().GetFood(type), true);
		}

		Application.targetFrameRate = 60;

		GameAction.AddChecker(GameAction.Type.showMenu, AllowShowMenu);

		UI.Instance().SetMoney(money, false);

		AudioPlayer.Instance().Play(mainTheme, true, true);
	}

	/// <summary>
	/// Food type ids in the order eaten; it never holds more than 3.
	/// </summary>
	List<int> eatenFood = new List<int>();

	void Update()
	{

	}

	/// <summary>
	/// The menu may open only while a slot is still free.
	/// </summary>
	bool AllowShowMenu(GameAction.Type type, List<object> parameters)
	{
		return eatenFood.Count < 3;
	}

	public void Pump()
	{

	}

	public IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
	}

	public void Spit()
	{
		AudioPlayer.Instance().Play(spitSound);
		spitAnim.SetActive(true);
	}

	void Heart()
	{
		heartAnim.SetActive(true);
	}

	/// <summary>
	/// Returns true when the food fills a slot or is type -2. Type -1 fires pooEaten and spits, -2
	/// only shows a heart, and other negative types or a full collection return false. init
	/// silences sound and animations, but events and PlayerPrefs writes still happen.
	/// </summary>
	public bool Eat(Food food, bool init = false)
	{
		if (!init)
			AudioPlayer.Instance().Play(eatSound, false, true);

		if (food.type == -1)
		{
			GameAction.TriggerAction(GameAction.Type.pooEaten);

			if (!init)
				Invoke("Spit", 1);

			return false;
		}

		if (food.type == -2)
		{
			if (!init)
				Invoke("Heart", 0.5f);
			
			return true;
		}

		if (food.type < 0)
			return false;

		// foodEaten fires before the capacity check, so it is raised even for food that is then
		// spat out.
		GameAction.TriggerAction(GameAction.Type.foodEaten, food.type);

		if (eatenFood.Count < 3)
		{
			// The icon slot uses the count before adding (0–2), while the saved key uses the count
			// after adding (colectionNum1–3), which matches what Init reads.
			CurrentCombination.Instance().SetIngredient(eatenFood.Count, food.icon);

			eatenFood.Add(food.type);
			PlayerPrefs.SetInt("colectionNum" + eatenFood.Count, food.type);

			if (!init)
				Invoke("Heart", 0.5f);
		}
		else
		{
			if (!init)
				Invoke("Spit", 1);
			
			return false;
		}

		PlayerPrefs.SetInt("colect", eatenFood.Count);

		if (eatenFood.Count == 3)
		{
			GameAction.TriggerAction(GameAction.Type.combinationCollected);

			UI.Instance().HideMenu(false);

			ShowTapButton();
		}

		return true;
	}

	/// <summary>
	/// Does nothing while AllowTapButton(false) is in effect; once three foods are eaten, only the
	/// new-dress button shows.
	/// </summary>
	public void ShowTapButton()
	{
		if (!allowTapButton)
			return;
		
		if (eatenFood.Count == 3)
		{
			tapButton.gameObject.SetActive(false);
			newDressButton.gameObject.SetActive(true);
		}
		else
		{
			tapButton.gameObject.SetActive(true);
			tapButton.SetInteractable(true);
			newDressButton.gameObject.SetActive(false);
		}
	}

	public void HideTapButton()
	{
		tapButton.gameObject.SetActive(false);
		newDressButton.gameObject.SetActive(false);
	}

	public void DisableTapButton()
	{
		tapButton.SetInteractable(false);
	}

	bool allowTapButton = true;

	public void AllowTapButton(bool allow)
	{
		allowTapButton = allow;
	}

	/// <summary>
	/// Requires exactly three eaten foods, because indexing eatenFood[0..2] throws otherwise.
	/// </summary>
	public void NewDress()
	{
		var combination = new Triplet(eatenFood[0], eatenFood[1], eatenFood[2]);

		FoodCombinations.Instance().Apply(combination);

		Journal.Instance().OpenCombination(combination);

		// Emptying the slots before ShowTapButton brings back the tap button instead of the
		// new-dress button.
		eatenFood.Clear();

		ShowTapButton();

		PlayerPrefs.SetInt("colect", 0);

		GameAction.TriggerAction(GameAction.Type.combinationCleared);

		CurrentCombination.Instance().Clear();
	}

	public void Clouds(Vector3 pos)
	{
		Animator anim = Instantiate(clouds);
		anim.transform.position = pos;
		anim.Play("pushanim", 0, 0);
	}

	public void CloudsBody(Vector3 pos)
	{
		Animator anim = Instantiate(clouds2);
		anim.transform.position = pos;
		anim.Play("pushanim", 0, 0);
	}

	/// <summary>
	/// If any checker vetoes spendMoney, nothing changes; otherwise the UI updates with the flag
	/// false, while AddMoney passes true.
	/// </summary>
	public void SpendMoney(int m)
	{
		if (!GameAction.Allowed(GameAction.Type.spendMoney))
			return;

		money -= m;
		UI.Instance().SetMoney(money, false);
	}

	public void AddMoney(int m)
	{
		money += m;

		UI.Instance().SetMoney(money, true);
	}

	public int Money()
	{
		return money;
	}

	/// <summary>
	/// Saves the flag that matches the count before it grows: 3 sets flyLock, 4 sets dragon, 5 sets
	/// ant; past 5 the higher count lives only in memory.
	/// </summary>
	public void OpenNextFood()
	{
		if (avaliableFoods == 3)
			PlayerPrefs.SetInt("flyLock", 1);

		if (avaliableFoods == 4)
			PlayerPrefs.SetInt("dragon", 1);

		if (avaliableFoods == 5)
			PlayerPrefs.SetInt("ant", 1);

		avaliableFoods++;
		Journal.Instance().Recreate(avaliableFoods);
		UI.Instance().OpenNextFood();

		GameAction.TriggerAction(GameAction.Type.newFoodOpened, avaliableFoods);			
	}

	/// <summary>
	/// Each Plus method sets the same callback and starts the product at its index;
	/// PurchaseComplete turns that index back into a coin amount.
	/// </summary>
	public void Plus100()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(0);
	}

	public void Plus600()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(1);
	}

	public void Plus1500()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(2);
	}

	public void Plus3000()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(3);
	}

	public void Plus5000()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(4);
	}

	public void Plus600Discounted()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(5);
	}
	public void Plus1500Discounted()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(6);
	}
	public void Plus3000Discounted()
	{
		IAPController.Instance().onPurchaseComplete = PurchaseComplete;
		IAPController.Instance().InitiatePurchase(7);
	}


	/// <summary>
	/// The first completed purchase ever fires firstPurchase and later ones fire purchase, both
	/// with the current task name and the index. Indices 5–7 add 600, 1500 and 3000 and end their
	/// discount, and any other index adds nothing.
	/// </summary>
	private void PurchaseComplete(int i)
	{
		Debug.Log("Purchase complete " + i);

		if (PlayerPrefs.GetInt("FirstPurchase", 0) == 0)
		{
			GameAction.TriggerAction(GameAction.Type.firstPurchase, Tasker.Instance().GetCurrentTask().name, i);
			PlayerPrefs.SetInt("FirstPurchase", 1);
		}
		else
			GameAction.TriggerAction(GameAction.Type.purchase, Tasker.Instance().GetCurrentTask().name, i);

		if (i == 0)
			AddMoney(100);

		if (i == 1)
			AddMoney(600);

		if (i == 2)
			AddMoney(1500);

		if (i == 3)
			AddMoney(3000);

		if (i == 4)
			AddMoney(5000);

		if (i == 5)
		{
			AddMoney(600);
			Discounts.Instance().StopDiscount(i);
		}
		if (i == 6)
		{
			AddMoney(1500);
			Discounts.Instance().StopDiscount(i);
		}

		if (i == 7)
		{
			AddMoney(3000);
			Discounts.Instance().StopDiscount(i);
		}
	}
}
