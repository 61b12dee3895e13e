/*
 * Builds each scene from the key the loader is handed: Load picks a builder by key, Splash and
 * Spinner add a few active parts, and Game.Build lays out the game scene under inactive roots.
 * Build makes the content prefabs first, because the duck, HUD, eggs, secrets and tutorial point
 * at them. It then wires buttons and events to handlers, lets Fill.Scene supply every field it
 * leaves unset, and last turns on the roots in the order Root made them: Compability, System,
 * Content, DuckHolder, HUD, Game, Secrets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStub;

// The engine scenes, built in code: scene 0 (the splash), "Start" (the spinner) and 2 (the game),
// with blank placeholder art, a small set of content, and the wiring that the scene would hold.
// Objects are made inactive and woken in the order the game needs (Compability first, each
// singleton before the one whose Init reads it).
public static class Scenes
{
	/// <summary>
	/// Any key other than the int 0, the string "Start" or the int 2 builds nothing.
	/// </summary>
	public static void Load(object scene)
	{
		if (scene is int index && index == 0)
			Splash();
		else if (scene is string name && name == "Start")
			Spinner();
		else if (scene is int i2 && i2 == 2)
			Game.Build();
	}

	static void Splash()
	{
		// These objects are active at once, unlike the game scene's roots.
		Make<Start0Scene>("Start0Scene");
		Make<Analytics>("Analytics");
		Make<CrashReporter>("CrashReporter");
		Make<GooglePlay>("GooglePlay");
		Make<IOSGameCenter>("IOSGameCenter");
	}

	static void Spinner()
	{
		var start = Make<StartScene>("StartScene");
		// The spinner's image is a plain child transform of its object; nothing else is built for
		// this scene.
		start.loadImg = new GameObject("loadImg").transform;
		start.loadImg.SetParent(start.transform);
	}

	static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static class Game
	{
		/// <summary>
		/// The roots made by the current Build, in creation order, which is also the order they are
		/// turned on in at its end.
		/// </summary>
		static readonly List<GameObject> roots = new List<GameObject>();

		public static GameObject Root(string name)
		{
			var go = new GameObject(name);
			// Everything added beneath stays inactive in the hierarchy until the last loop of
			// Build turns this root on.
			go.SetActive(false);
			roots.Add(go);
			return go;
		}

		public static GameObject Child(GameObject parent, string name, bool active = true)
		{
			var go = new GameObject(name);
			// With worldPositionStays false, the child keeps default local position, rotation and
			// scale under its parent; one made with active false stays hidden until the game shows
			// it.
			go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = Child(parent, name);
			// Under a RectTransform parent the child gets a RectTransform too, which is what lets
			// callers cast a button's transform to RectTransform, as for the task and menu arrows.
			if (parent.transform is RectTransform)
				go.AddComponent<RectTransform>();
			return go.AddComponent<T>();
		}

		static void Set(object target, string field, object value)
		{
			// When the runtime type has no such field, GetField returns null and the SetValue call
			// throws a NullReferenceException.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		static UnityEvent Event(params UnityAction[] calls)
		{
			// Listeners are added in the order given; with no calls the event is empty, not null.
			var e = new UnityEvent();
			foreach (UnityAction a in calls)
				e.AddPersistentListener(a);
			return e;
		}

		static Sprite Art(string name) { return new Sprite { name = name }; }

		// The content: six foods (the last three locked at first), dresses in several slots, the food
		// combinations, four tasks, the secrets and the mutations.
		public static readonly int[] FoodPrices = { 1, 2, 3, 5, 8, 20 };
		/// <summary>
		/// Set by Build; these stay null until a game scene has been built.
		/// </summary>
		public static Food[] Foods;
		public static Food Poo, Flask, FireFlask;
		public static Dictionary<string, Dress> Dresses;

		public static void Build()
		{
			// Clearing the list keeps the roots of an earlier Build from being turned on again.
			roots.Clear();
			GameObject compability = Root("Compability");
			compability.AddComponent<Compability>().buildNumber = 46;

			GameObject system = Root("System");
			// The MainCamera tag is what Camera.main looks up; at z -10 the camera sits in front
			// of objects placed at z 0.
			system.AddComponent<Camera>().tag = "MainCamera";
			system.transform.position = new Vector3(0, 0, -10);
			// Each system part goes on its own child, named after its type.
			foreach (Type t in new[] { typeof(Sounds), typeof(AudioPlayer), typeof(DefferedExecution), typeof(Corouter), typeof(SpriteAnimationSynchronizer), typeof(IAPController), typeof(Achievements), typeof(Notify), typeof(UnityAdsExample), typeof(QualityManager), typeof(IPhoneX) })
				Child(system, t.Name).AddComponent(t);
			// includeInactive is passed because the System root is still inactive; the later
			// lookups into inactive roots pass it for the same reason.
			Achievements achievements = system.GetComponentsInChildren<Achievements>(true)[0];
			achievements.wormsAchievements = new List<Achievements.WormsAchievements> { new Achievements.WormsAchievements { worms = 1, achId = "ach_worm1" }, new Achievements.WormsAchievements { worms = 3, achId = "ach_worm3" } };
			achievements.ducksAchievements = new List<Achievements.DucksAchievements> { new Achievements.DucksAchievements { ducks = 1, achId = "ach_duck1" }, new Achievements.DucksAchievements { ducks = 5, achId = "ach_duck5" } };

			// Foods and dresses are made before anything that refers to them, starting with the
			// fez achievement just below.
			Foods = MakeFoods();
			Dresses = MakeDresses();
			achievements.dressAchievements = new List<Achievements.DressAchievements> { new Achievements.DressAchievements { dress = Dresses["fez"], achId = "ach_fez" } };
			GameObject content = Root("Content");
			content.AddComponent<AllFoods>().foods = Foods.ToList();
			AllDresses all = content.AddComponent<AllDresses>();
			// AllDresses gets one list per slot that has dresses, in a field named after the slot,
			// so the hat dresses go to hatDresses; a slot with no such field makes Set throw.
			foreach (Slot.Type slot in Dresses.Values.Select(d => d.slotType).Distinct())
				Set(all, slot + "Dresses", Dresses.Values.Where(d => d.slotType == slot).ToList());
			// Each triplet names three food types; the fez takes foods 0, 1 and 2.
			FoodCombinations combinations = content.AddComponent<FoodCombinations>();
			combinations.combinations = new List<FoodCombination>
			{
				new FoodCombination { name = "fez", combination = new Triplet(0, 1, 2), dress = Dresses["fez"] },
				new FoodCombination { name = "glasses", combination = new Triplet(1, 1, 1), dress = Dresses["glasses"] },
				new FoodCombination { name = "scarf", combination = new Triplet(2, 0, 1), dress = Dresses["scarf"] },
				new FoodCombination { name = "forest", combination = new Triplet(2, 2, 2), dress = Dresses["forest"] },
				new FoodCombination { name = "mysteryHat", combination = new Triplet(1, 0, 0), dress = Dresses["mysteryHat"] },
			};
			// Every other triplet of the six foods gives one of a few more dresses.
			string[] more = { "hat", "cape", "lamar", "outeye", "skinZebra" };
			// 216 is 6 cubed, and the base-six digits of i give each triplet: i = 14 gives (0, 2,
			// 2) and, since 14 % 5 is 4, the dress skinZebra. Triplets that CompareTo finds equal
			// to one already listed are skipped, so the five named ones aren't added twice.
			for (int i = 0; i < 216; i++)
			{
				var triplet = new Triplet(i / 36, i / 6 % 6, i % 6);
				if (!combinations.combinations.Any(c => c.combination.CompareTo(triplet) == 0))
					combinations.combinations.Add(new FoodCombination { name = "c" + i, combination = triplet, dress = Dresses[more[i % more.Length]] });
			}
			MutationsController mutations = content.AddComponent<MutationsController>();

			// MakeDuck adds the DuckHolder root here, so it is turned on after Content and before
			// HUD.
			Duck duck = MakeDuck();
			List<Mutation> mutationList = MakeMutations(content);
			// The controller's list is set only now, after MakeMutations has made the mutation
			// parts.
			Set(mutations, "mutations", mutationList);
			// Poo and the flasks take negative food types, -1 and -2, apart from the six foods' 0
			// to 5, and cost nothing.
			Poo = FoodPrefab("Poo", typeof(Poo), -1, 0);
			Flask = FoodPrefab("MutationFlask", typeof(MutationFlask), -2, 0);
			Flask.GetComponent<MutationFlask>().mutations = mutationList.Where(m => m.name == "ChickenFeet" || m.name == "DuckToDog").ToList();
			FireFlask = FoodPrefab("FireFlask", typeof(FireFlask), -2, 0);
			FireFlask.GetComponent<FireFlask>().mutationName = "FireEggMutation";

			GameObject hud = Root("HUD");
			hud.AddComponent<RectTransform>();
			// The 0.01 scale maps the HUD's local units to world units, so an offset of 100 under
			// it is one world unit.
			hud.transform.localScale = Vector3.one * 0.01f;
			hud.AddComponent<Canvas>();
			CurrentCombination current = Add<CurrentCombination>(hud, "CurrentCombination");
			// Three renderers, one for each ingredient of the current combination.
			current.ingredients = new[] { Add<SpriteRenderer>(current.gameObject, "i1"), Add<SpriteRenderer>(current.gameObject, "i2"), Add<SpriteRenderer>(current.gameObject, "i3") };
			Popup popup = Add<Popup>(hud, "Popup");
			Pig pig = Add<Pig>(hud, "Pig");
			pig.cups = Enumerable.Range(0, 3).Select(i => Cup(pig, i)).ToList();
			pig.locksPositions = Enumerable.Range(0, 5).Select(i => Child(pig.gameObject, "LockPosition" + i).transform).ToList();
			pig.sb = Button(pig.gameObject, "pigButton");
			pig.sb.onPress = Event(pig.Wakeup);
			pig.btnWearOn = Click(pig.gameObject, "btnWearOn", pig.WearOn).gameObject;
			Click(pig.gameObject, "btnClosePig", pig.Close);
			Journal journal = Add<Journal>(hud, "Journal");
			journal.food = Foods;
			journal.pig = pig;
			journal.combinationType1 = Row("JournalCombination1");
			journal.combinationType2 = Row("JournalCombination2");
			Click(journal.gameObject, "btnCloseJournal", journal.Hide);
			Tasker tasker = Add<Tasker>(hud, "Tasker");
			tasker.tasks = new List<Task>
			{
				Task(tasker, "task0", "fez"),
				Task(tasker, "task1", "glasses", "scarf"),
				Task(tasker, "task2", "hat", "cape"),
				Task(tasker, "task3", "lamar"),
			};
			// The arrow buttons sit under the tasker, which has a RectTransform, so Add gave them
			// one and the cast holds.
			tasker.btnLeft = (RectTransform)Click(tasker.gameObject, "btnTaskLeft", tasker.Backward).transform;
			tasker.btnRight = (RectTransform)Click(tasker.gameObject, "btnTaskRight", tasker.Forward).transform;
			Discounts discounts = Add<Discounts>(hud, "Discounts");
			discounts.discounts = new List<Discount>();
			for (int i = 0; i < 3; i++)
			{
				Discount d = Add<Discount>(discounts.gameObject, "Discount" + i);
				d.discountName = "discount" + i;
				// Discount i gets IAP id 5 + i, that is 5, 6 and 7.
				d.iapId = 5 + i;
				discounts.discounts.Add(d);
			}
			Horse horse = Add<Horse>(hud, "Horse");
			horse.col = horse.gameObject.AddComponent<BoxCollider2D>();
			horse.col.isTrigger = true;
			// Under the HUD's scale this 100 by 100 trigger is one world unit across.
			horse.col.size = new Vector2(100, 100);
			// The machine's panel holds its ticket and closer; it opens at Show.
			horse.panel = Child(horse.gameObject, "panel", false);
			horse.ticket1 = Ticket(horse.panel, "ticket", Event(horse.OnTicketDrop));
			Click(horse.panel, "btnCloseHorse", horse.Close);
			// btnHorse goes on the HUD and not on the hidden panel, so the horse can be opened
			// from it; its Image is kept for the horse and for the quest tutorial.
			horse.btnHorse = Click(hud, "btnHorse", horse.Show).image;
			HorseProphet prophet = Add<HorseProphet>(hud, "HorseProphet");
			prophet.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
			prophet.GetComponent<BoxCollider2D>().isTrigger = true;
			prophet.anim = prophet.gameObject.AddComponent<Animator>();
			prophet.anim.eventTriggers.AddRange(new[] { "Print", "Reprint" });
			prophet.anim.endEvents.AddRange(new[] { "Colorize", "Stop" });
			// The event is made first and the listener is added after Ticket returns, because the
			// listener's argument is the ticket that Ticket creates with that event.
			GameObject PutIn(string name)
			{
				var putIn = new UnityEvent();
				GameObject ticket = Ticket(prophet.gameObject, name, putIn).gameObject;
				putIn.AddPersistentListener(prophet, "TicketPutIn", ticket);
				return ticket;
			}
			prophet.ticket1 = PutIn("prophetTicket1");
			prophet.ticket2 = PutIn("prophetTicket2");
			Click(hud, "btnProphet", prophet.Show);
			Click(prophet.gameObject, "btnProphetVideo", prophet.ShowAd);
			Click(prophet.gameObject, "btnCloseProphet", prophet.Close);
			// The prophet is hidden only now, so its tickets and buttons, made above as its
			// children, are hidden with it.
			prophet.gameObject.SetActive(false);
			Add<Animator>(hud, "ProphetArm").gameObject.AddComponent<HorseProphetArm>();
			Click(hud, "btnBunnyHint", Add<TaskHint>(hud, "TaskHint").Show);
			HelperBG helper = Add<HelperBG>(hud, "HelperBG");
			// Range(3, 3) gives foods 3, 4 and 5, the ones that start locked; backsToOpen is the
			// food minus 2, so food 3 names task 1 and food 5 names task 3.
			helper.data = Enumerable.Range(3, 3).Select(i => new HelperBG.HelperBGData { name = "food" + i, foodNumber = i, backsToOpen = i - 2 }).ToList();
			// A food opens when the task that the helper's data names is complete.
			OpenNextFood opener = Add<OpenNextFood>(tasker.gameObject, "OpenNextFood");
			foreach (HelperBG.HelperBGData food in helper.data)
				tasker.tasks[food.backsToOpen].onTaskComplete = Event(opener.Open);
			QuestTutorial quest = Add<QuestTutorial>(hud, "QuestTutorial");
			quest.task = tasker.tasks[1];
			// The quest shows the dresses of task 1, the glasses and the scarf.
			quest.dresses = quest.task.dresses;
			quest.btnHorse = horse.btnHorse;
			Click(quest.gameObject, "btnQuestPreview", quest.Show);
			OpenDressForever thimbles = Add<OpenDressForever>(hud, "OpenDressForever");
			thimbles.gameObject.SetActive(false);
			thimbles.btnTry = Click(thimbles.gameObject, "btnTry", thimbles.ShowAd).gameObject;
			Click(thimbles.gameObject, "btnCloseThimbles", thimbles.Close);
			// Each thimble button calls TryThimble with its own index, 0 to 2.
			thimbles.thimbles = Enumerable.Range(0, 3).Select(i => Click(thimbles.gameObject, "thimble" + i, thimbles, "TryThimble", i).gameObject).ToList();
			Click(hud, "btnSelfie", Add<Sharer>(hud, "Sharer").Share);
			DailyPrize prize = Add<DailyPrize>(hud, "DailyPrize");
			Click(hud, "btnDailyPrize", prize.Show);
			prize.egg = Add<SpriteAnimator>(prize.gameObject, "egg");
			SpriteButton eggButton = Button(prize.egg.gameObject);
			// The prize egg reacts to the button's down and up events, not to a full press.
			eggButton.onDown = Event(prize.Tap);
			eggButton.onUp = Event(prize.Up);
			Click(prize.egg.gameObject, "btnClosePrize", prize.Hide);
			UI ui = Add<UI>(hud, "UI");
			// The shelves follow the order of Foods, so ui.foods[i] holds food i.
			ui.foods = Foods.Select((f, i) => Shelf(ui.gameObject, f, i)).ToArray();
			// Each locked food's lock, on its shelf, shows that food's helper.
			SpriteRenderer Lock(int i)
			{
				// The locks go on shelves 3 to 5, the foods that start locked, named lock1 to
				// lock3; pressing lock i + 1 calls the helper's Show with i.
				SpriteRenderer foodLock = Add<SpriteRenderer>(ui.foods[3 + i].gameObject, "lock" + (i + 1));
				SpriteButton press = Button(foodLock.gameObject);
				press.onPress = new UnityEvent();
				press.onPress.AddPersistentListener(helper, "Show", i);
				return foodLock;
			}
			ui.lock1 = Lock(0);
			ui.lock2 = Lock(1);
			ui.lock3 = Lock(2);
			ui.buttons = new List<UI.Buttons> { new UI.Buttons { url = "https://vk.example/duck" }, new UI.Buttons { url = "https://fb.example/duck" } };
			ui.dialogs = Enumerable.Range(0, 5).Select(i => new UI.Sprites { name = "dialog" + i }).ToList();
			GameObject menu = ui.gameObject;
			Click(menu, "btnMenu", ui.ShowMenu);
			// btnCloseMenu calls HideMenu with true, and btnReset below calls ShowDialog with 2.
			ui.btnCloseMenu = Click(menu, "btnCloseMenu", ui, "HideMenu", true).gameObject;
			Click(menu, "btnFood", ui.SwitchToFood);
			Click(menu, "btnIAP", ui.SwitchToIAP);
			Click(menu, "btnOptions", ui.SwitchToOptions);
			ui.bRight = (RectTransform)Click(menu, "btnRight", ui.Right).transform;
			ui.bLeft = (RectTransform)Click(menu, "btnLeft", ui.Left).transform;
			ui.btnSound = Click(menu, "btnSound", ui.SwitchSound).image;
			Click(menu, "btnReset", ui, "ShowDialog", 2);
			ui.btnSocials = new List<Button> { Click(menu, "btnSocial", ui, "GoToSocial", 0) };
			ui.imgBonus = new List<Image> { Add<Image>(menu, "imgBonus") };
			ui.prices = Enumerable.Range(0, 5).Select(i => Add<Text>(menu, "price" + i)).ToList();
			ui.money = Add<Text>(menu, "money");
			IPhoneX iPhoneX = system.GetComponentsInChildren<IPhoneX>(true)[0];
			// IPhoneX gets the combination box and the money text as its two transforms.
			iPhoneX.combination = current.transform;
			iPhoneX.anchor = ui.money.transform;
			Click(menu, "btnJournal", journal.Show);
			GooglePlay play = GooglePlay.Instance();
			Click(menu, "btnAchievements", play.ShowAchivements);
			Click(menu, "btnLeaderboard", play.ShowLeaderboard);
			popup.btnYes = Click(popup.gameObject, "btnYes", popup.Yes).gameObject;
			// Both yes buttons call the same Yes handler.
			popup.btnYesCenter = Click(popup.gameObject, "btnYesCenter", popup.Yes).gameObject;
			popup.btnNo = Click(popup.gameObject, "btnNo", popup.No).gameObject;

			GameObject game = Root("Game");
			GameController controller = game.AddComponent<GameController>();
			// The heart and spit objects start hidden and hide again at their clip's end.
			controller.heartAnim = Hidden(game, "heartAnim");
			controller.spitAnim = Hidden(game, "spitAnim");
			// Discount i buys through the discounted handler of the same rank: 0 through 600, 1
			// through 1500, 2 through 3000.
			for (int i = 0; i < 3; i++)
				discounts.discounts[i].buy = Event(new UnityAction[] { controller.Plus600Discounted, controller.Plus1500Discounted, controller.Plus3000Discounted }[i]);
			foreach (UnityAction buy in new UnityAction[] { controller.Plus100, controller.Plus600, controller.Plus1500, controller.Plus3000, controller.Plus5000 })
				Click(ui.gameObject, "btn" + buy.Method.Name, buy);
			controller.tapButton = Button(game, "TapButton");
			controller.newDressButton = Button(game, "NewDressButton");
			controller.newDressButton.onPress = Event(controller.NewDress);
			InflateController inflate = Add<InflateController>(game, "InflateController");
			// Nine pump states, 0 to 8, each higher and larger: state i sits at y = 0.3 i with
			// scale 1 + 0.1 i, so state 8 is at y 2.4 with scale 1.8.
			inflate.states = Enumerable.Range(0, 9).Select(i => State(inflate.gameObject, new Vector3(0, 0.3f * i, 0), 1 + 0.1f * i)).ToList();
			// The pump runs on the tap button's down event; the boosted button below calls the
			// same Press.
			controller.tapButton.onDown = Event(inflate.Press);
			BoomController boom = Add<BoomController>(game, "BoomController");
			boom.boomCost = 1;
			boom.numberPrefab = Number("plus1");
			// Three boom states at y 3 shrink from scale 1.8, the last pump scale, through 1.4 to
			// 1.0.
			boom.states = Enumerable.Range(0, 3).Select(i => State(boom.gameObject, new Vector3(0, 3, 0), 1.8f - 0.4f * i)).ToList();
			EggsController eggs = Add<EggsController>(game, "EggsController");
			// The impossible egg isn't one of the controller's egg prefabs; it is kept only for
			// the fire-egg swap below.
			Egg fireEgg = Egg("fireEgg", 0, 15f, FireFlask.gameObject), imposibleEgg = Egg("imposibleEgg", 0, 0f);
			Egg foodEgg = Egg("foodEgg", 0, 30f);
			FoodEggController foodEggController = foodEgg.gameObject.AddComponent<FoodEggController>();
			foodEggController.egg = foodEgg;
			foodEggController.food = Foods.ToList();
			GameObject plus3 = Number("plus3"), plus6 = Number("plus6");
			Egg coinEgg = Egg("egg", 3, 40f, plus3);
			// This replaces the chance list that Egg gave the food egg, so its own list holds 100
			// rather than 30.
			Set(foodEgg, "chances", new List<float> { 100f });
			// In this order the eggs' chance lists hold 40, 15, 25 and 100.
			eggs.eggPref = new[] { coinEgg, fireEgg, Egg("flaskEgg", 0, 25f, Flask.gameObject), foodEgg };
			DisableFireEggIfNeed fireSwap = eggs.gameObject.AddComponent<DisableFireEggIfNeed>();
			fireSwap.controller = eggs;
			fireSwap.fireMutation = mutationList.First(m => m.name == "FireEggMutation");
			fireSwap.fireEgg = fireEgg;
			fireSwap.imposibleEgg = imposibleEgg;
			// A hidden child of the pump that carries the poo prefab, its clip ending in AnimEnd;
			// one is made for the regular poo and one for the mutated poo.
			GameObject PooAnimation(string name)
			{
				GameObject go = Child(inflate.gameObject, name, false);
				go.AddComponent<PooAnim>().pooPref = Poo.gameObject;
				go.AddComponent<Animator>().endEvents.Add("AnimEnd");
				return go;
			}
			GameObject pooAnim = PooAnimation("pooAnim");
			inflate.pooAnim = pooAnim;
			inflate.farter = Child(inflate.gameObject, "farter", false);
			ComeInController comeIn = Add<ComeInController>(game, "ComeInController");
			// The walk-in clip has three frames that move the duck from x -6 to -3 to 0, at speed
			// 0.3.
			comeIn.animations = new List<DuckAnimation> { Animation(comeIn.gameObject, "walk", 0.3f, new Vector3(-6, 0, 0), new Vector3(-3, 0, 0), Vector3.zero) };
			NewTutorial tutorial = Add<NewTutorial>(game, "NewTutorial");
			GameCycle cycle = game.AddComponent<GameCycle>();
			tutorial.gameCycle = cycle;
			// The list order is the cycle's order; index 4, the eggs step, is used just below.
			cycle.steps = new List<GameCycle.CycleStep>
			{
				Step("tutorial", tutorial.gameObject, "Block", "NewTutorial", null, null),
				Step("walk-in", comeIn.gameObject, "ComeInStep", "ComeInController", comeIn.StartComeInStep, comeIn.EndComeInStep),
				Step("pump", inflate.gameObject, "InflateStep", "InflateController", inflate.StartInflateStep, inflate.EndInflateStep),
				Step("boom", boom.gameObject, "BoomStep", "BoomController", boom.StartBoomStep, boom.EndBoomStep),
				Step("eggs", eggs.gameObject, "EggsStep", "EggsController", eggs.StartEggStep, eggs.EndEggStep),
			};
			// The listener of the fire-egg swap is added after the eggs controller's own start
			// call.
			cycle.steps[4].onStepStart.AddPersistentListener(fireSwap.EggStepStart);
			FireMutationFart fart = content.GetComponentsInChildren<FireMutationFart>(true)[0];
			fart.controller = inflate;
			// The fire fart holds the regular poo and farter objects, and a second, mutated pair
			// made here.
			fart.regularPoo = pooAnim;
			fart.regularFart = inflate.farter;
			fart.mutatedPoo = PooAnimation("mutatedPoo");
			fart.mutatedFart = Child(inflate.gameObject, "mutatedFart", false);
			FireMutationBoom fireBoom = content.GetComponentsInChildren<FireMutationBoom>(true)[0];
			fireBoom.controller = boom;
			// ToList copies the states, so the regular list is a separate list from boom.states.
			fireBoom.regular = boom.states.ToList();
			// Four mutated boom states, with scales 2.2, 1.8, 1.4 and 1.0.
			fireBoom.mutated = Enumerable.Range(0, 4).Select(i => State(boom.gameObject, new Vector3(0, 3, 0), 2.2f - 0.4f * i)).ToList();
			FireMutationSpit spit = content.GetComponentsInChildren<FireMutationSpit>(true)[0];
			spit.controller = controller;
			spit.regularSpit = controller.spitAnim;
			spit.mutatedSpit = Hidden(game, "mutatedSpit");
			Shadow shadow = Add<Shadow>(game, "shadow");
			shadow.gameObject.AddComponent<SpriteRenderer>();
			shadow.transform.position = new Vector3(0, Ground.level, 0);
			boom.shadow = shadow.transform;
			CopySkin copySkin = Add<CopySkin>(hud, "CopySkin");
			copySkin.ms = copySkin.gameObject.AddComponent<MaskedSprite>();

			Giraffe giraffe = Add<Giraffe>(game, "Giraffe");
			giraffe.gameObject.AddComponent<SpriteAnimator>();
			giraffe.prefabs = new[] { plus3 };
			Button(giraffe.gameObject).onDown = Event(giraffe.Break);
			Fish fish = Add<Fish>(game, "Fish");
			fish.fish = Add<Animator>(fish.gameObject, "fish");
			fish.fish.gameObject.AddComponent<SpriteRenderer>();
			SpriteButton fishButton = Button(fish.gameObject);
			fishButton.onDown = Event(fish.Press);
			fishButton.onUp = Event(fish.Release);
			Bearm bearm = Add<Bearm>(game, "Bearm");
			bearm.getBearmAnim = Animation(bearm.gameObject, "getBearm", 0.2f, new Vector3(-0.3f, 0, 0), Vector3.zero);
			duck.happy = Animation(duck.gameObject, "happy", 0.2f, new Vector3(0, 0.5f, 0), Vector3.zero);
			BoostedPump boosted = Add<BoostedPump>(game, "BoostedPump");
			// The boosted pump holds the normal tap button and a second one of its own, which
			// starts hidden.
			boosted.normalPump = controller.tapButton;
			boosted.boostedPump = Button(game, "BoostedTapButton");
			boosted.boostedPump.gameObject.SetActive(false);
			boosted.moneyPrefabBoosted = Number("plus2");
			boosted.boostedPump.onDown = Event(inflate.Press);
			boosted.bc = boom;
			boosted.giraffe = giraffe;
			boosted.progress = Add<BoosterProgress>(hud, "BoosterProgress");
			// Each of these lists has one entry: index 0 pairs the coin egg with 3 and plus3 on
			// the normal pump, and with 6 and plus6 on the boosted one.
			boosted.eggs = new List<Egg> { coinEgg };
			boosted.normalRevs = new List<int> { 3 };
			boosted.boostedRevs = new List<int> { 6 };
			boosted.normalNumbers = new List<GameObject> { plus3 };
			boosted.boostedNumbers = new List<GameObject> { plus6 };
			// The normal money prefab is boom's plus1 number.
			boosted.moneyPrefabNormal = boom.numberPrefab;
			boosted.plus3 = plus3;
			boosted.plus6 = plus6;
			Reklama reklama = Add<Reklama>(game, "Reklama");
			reklama.pump = boosted;
			// Reklama and Buff both point at the boosted pump and act on their button's down
			// event.
			Button(reklama.gameObject).onDown = Event(reklama.ShowAd);
			Buff buff = Add<Buff>(game, "Buff");
			buff.pump = boosted;
			Button(buff.gameObject).onDown = Event(buff.ShowVideo);
			Click(hud, "btnStego", Add<Stego>(game, "Stego").Bang);
			Click(hud, "btnTimeScale", Add<TimeScaler>(game, "TimeScaler").Switch);

			GameObject secrets = Root("Secrets");
			SecretContentController secretController = secrets.AddComponent<SecretContentController>();
			secretController.list = new List<SecretContent>();
			foreach (Type t in new[] { typeof(Fez), typeof(PooHat), typeof(KingPooHat), typeof(Lamar), typeof(Mablehook), typeof(LightSword), typeof(Scorpio), typeof(Oculus), typeof(Outeye), typeof(PewDiePie), typeof(Rainbowtail), typeof(Dipperhat), typeof(Duckhat) })
			{
				var secret = (SecretContent)Child(secrets, t.Name).AddComponent(t);
				// Each secret's dresses, by the names of its fields.
				foreach (FieldInfo f in t.GetFields().Where(f => f.FieldType == typeof(Dress) && Dresses.ContainsKey(f.Name)))
					f.SetValue(secret, Dresses[f.Name]);
				secretController.list.Add(secret);
			}
			// PewDiePie requires both the glasses and the scarf, and one of the hat or the fez.
			PewDiePie pewDiePie = secrets.GetComponentsInChildren<PewDiePie>(true)[0];
			pewDiePie.requiredDresses = new List<Dress> { Dresses["glasses"], Dresses["scarf"] };
			pewDiePie.oneOfThem = new List<Dress> { Dresses["hat"], Dresses["fez"] };
			content.GetComponentsInChildren<FirePooHat>(true)[0].hat = secrets.GetComponentsInChildren<PooHat>(true)[0];

			// The tutorial comes last because Named finds its buttons by name, so they must exist
			// by then.
			MakeTutorial(tutorial, duck, comeIn, inflate, boom, eggs, reklama);
			// Fill runs while every root is still inactive, so each field is filled before any
			// part is turned on.
			Fill.Scene();
			foreach (GameObject root in roots.ToArray())
				root.SetActive(true);
		}

		static GameObject Named(string name)
		{
			// First throws when no scene object has the name; prefabs with that name are passed
			// over.
			return Runtime.Objects.First(g => g.name == name && !Runtime.IsPrefab(g));
		}

		// The new tutorial's fifteen steps, each waiting for the player's action or an animation's end.
		static void MakeTutorial(NewTutorial tutorial, Duck duck, ComeInController comeIn, InflateController inflate, BoomController boom, EggsController eggs, Reklama reklama)
		{
			GameObject t = tutorial.gameObject;
			tutorial.horsebutton = Named("btnHorse");
			tutorial.ads = reklama.gameObject;
			var s1 = Add<TutorialStep1>(t, "Step1");
			// The peep-out child is stored and also made pressable; pressing it stops step 1.
			Button(s1.duckPeepOut = Child(s1.gameObject, "duckPeepOut")).onPress = Event(s1.Stop);
			var s2 = Add<TutorialStep2>(t, "Step2");
			s2.duck = duck.transform;
			s2.controller = comeIn;
			var s3 = Add<TutorialStep3>(t, "Step3");
			s3.btnContinue = Click(s3.gameObject, "btnContinue", s3.Continue).gameObject;
			var s4 = Add<TutorialStep4>(t, "Step4");
			s4.gameObject.AddComponent<Animator>().endEvents.Add("AnimEnd");
			var s5 = Add<TutorialStep5>(t, "Step5");
			s5.moneyGUIAnim = AnimationEnd(s5.gameObject, "moneyGUIAnim", s5.AnimEnd);
			var s6 = Add<TutorialStep6>(t, "Step6");
			s6.controller = inflate;
			// Steps 6 and 7 each allow the fish slap as well as their own action, the pump or the
			// boom.
			s6.allowedActions = new List<global::Game.GameAction.Type> { global::Game.GameAction.Type.pump, global::Game.GameAction.Type.fishSlap };
			var s7 = Add<TutorialStep7>(t, "Step7");
			s7.controller = boom;
			s7.allowedActions = new List<global::Game.GameAction.Type> { global::Game.GameAction.Type.boom, global::Game.GameAction.Type.fishSlap };
			var s8 = Add<TutorialStep8>(t, "Step8");
			// Step 8 moves the duck's parent, the DuckHolder root, rather than the duck itself.
			s8.duck = duck.transform.parent.gameObject;
			s8.duckPos = new Vector3(0, -2.0625f, 0);
			s8.ducksTween = AnimationEnd(s8.gameObject, "ducksTween", s8.AnimEnd);
			var s9 = Add<TutorialStep9>(t, "Step9");
			s9.inflate = inflate;
			s9.boom = boom;
			s9.eggs = eggs;
			s9.controller = comeIn;
			var s10 = Add<TutorialStep10>(t, "Step10");
			s10.combinationBoxTween = AnimationEnd(s10.gameObject, "combinationBoxTween", s10.Stop);
			s10.btnShop = Named("btnMenu");
			s10.inflater = inflate;
			var s11 = Add<TutorialStep11>(t, "Step11");
			s11.happy = duck.happy;
			var s12 = Add<TutorialStep12>(t, "Step12");
			s12.inflater = inflate;
			s12.btnJournal = Named("btnJournal");
			var s13 = Add<TutorialStep13>(t, "Step13");
			var s14 = Add<TutorialStep14>(t, "Step14");
			s14.close = Click(s14.gameObject, "btnTutorialClose", s14.Finsh).gameObject;
			s14.btnShare = Named("btnSelfie");
			var s15 = Add<TutorialStep15>(t, "Step15");
			s15.showInTheEnd = new List<GameObject> { Named("btnLeaderboard"), Named("btnAchievements") };
			// The list holds the fifteen step parts in order, so step 1 is at index 0.
			tutorial.steps = new List<TutorialStep> { s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11, s12, s13, s14, s15 };
		}

		// An object that the game shows, hidden again at its clip's end.
		static GameObject Hidden(GameObject parent, string name)
		{
			GameObject go = AnimationEnd(parent, name);
			go.SetActive(false);
			// The object turns itself off through its own end event, which passes false to
			// SetActive.
			go.GetComponent<OnAnimEnd>().onAnimEnd.AddPersistentListener(go, "SetActive", false);
			return go;
		}

		// An object whose clip, played when it is shown, ends in calls.
		static GameObject AnimationEnd(GameObject parent, string name, params UnityAction[] end)
		{
			GameObject go = Child(parent, name);
			// The Animator lists AnimEnd as its end event, and the event of OnAnimEnd holds the
			// given calls; Hidden passes none and adds its own.
			go.AddComponent<Animator>().endEvents.Add("AnimEnd");
			go.AddComponent<OnAnimEnd>().onAnimEnd = Event(end);
			return go;
		}

		static Food[] MakeFoods()
		{
			Type[] creatures = { typeof(Worm), typeof(Spider), typeof(Bug), typeof(Fly), typeof(Dragonfly), typeof(Ant) };
			// A creature's index is its food type and picks its price, so the fly is type 3 at 5
			// coins.
			Food[] foods = creatures.Select((c, i) => FoodPrefab(c.Name, c, i, FoodPrices[i])).ToArray();
			// Only the fly and the dragonfly get a speed, 1 and 1.5.
			foods[3].GetComponent<Fly>().speed = 1;
			foods[4].GetComponent<Dragonfly>().speed = 1.5f;
			return foods;
		}

		// A food lying on the field: its creature (or poo, or flask) is told of each drag and drop.
		static Food FoodPrefab(string name, Type creature, int type, int price)
		{
			// Made as a prefab, not a scene object, so Named and Fill's lookup of shared parts
			// pass it over.
			GameObject go = Runtime.Prefab(name);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider2D>().isTrigger = true;
			var part = (MonoBehaviour)go.AddComponent(creature);
			FoodOnField onField = go.AddComponent<FoodOnField>();
			Food food = go.AddComponent<Food>();
			food.type = type;
			food.price = price;
			food.icon = Art(name + " icon");
			// CreateDelegate binds the creature's parameterless OnBeginDrag and OnDrop by name,
			// and throws for a creature type that lacks them.
			food.onBeginDrag = Event((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), part, "OnBeginDrag"));
			// On a drop the creature's OnDrop is listed before FoodOnField.Dropped.
			food.onDrop = Event((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), part, "OnDrop"), onField.Dropped);
			food.onEat = new UnityEvent();
			// Only a MutationFlask part gets an eat listener; the onEat of every other food stays
			// empty.
			if (part is MutationFlask flask)
				food.onEat.AddPersistentListener(flask.OnEat);
			return food;
		}

		static Dictionary<string, Dress> MakeDresses()
		{
			var list = new Dictionary<string, Dress>();
			void Add(string name, Slot.Type slot)
			{
				GameObject go = Runtime.Prefab(name);
				go.AddComponent<SpriteRenderer>();
				// A dress in the skin slot is a Skin part that carries its own skin art; every
				// other slot gets a plain Dress.
				Dress d = slot == Slot.Type.skin ? go.AddComponent<Skin>() : go.AddComponent<Dress>();
				d.slotType = slot;
				d.icon = Art(name + " icon");
				if (d is Skin skin)
					skin.skin = Art(name + " skin");
				else if (!name.EndsWith("Default") && name != "mouth" && !name.StartsWith("foot"))
				{
					go.AddComponent<BoxCollider2D>();
					DragNDrop drag = go.AddComponent<DragNDrop>();
					drag.onBeginDrag = Event(d.OnBeginDrag);
					drag.onDrop = Event(d.OnDrop);
				}
				// A repeated name would replace the earlier entry.
				list[name] = d;
			}
			Add("skinDefault", Slot.Type.skin);
			Add("skinZebra", Slot.Type.skin);
			Add("eyesDefault", Slot.Type.eyes);
			Add("outeye", Slot.Type.eyes);
			Add("mouth", Slot.Type.mouth);
			Add("glasses", Slot.Type.glasses);
			Add("oculus", Slot.Type.glasses);
			Add("fez", Slot.Type.hat);
			Add("hat", Slot.Type.hat);
			Add("pooHat", Slot.Type.hat);
			Add("kingPooHat", Slot.Type.hat);
			Add("firePooHat", Slot.Type.hat);
			Add("fireKingPooHat", Slot.Type.hat);
			Add("dipperhat", Slot.Type.hat);
			Add("duckhat", Slot.Type.hat);
			Add("scarf", Slot.Type.neck);
			Add("mablehook", Slot.Type.neck);
			Add("cape", Slot.Type.back);
			Add("rainbowtail", Slot.Type.tail);
			Add("lightsword", Slot.Type.wingItem);
			Add("scorpio", Slot.Type.tail);
			Add("lamar", Slot.Type.chest);
			Add("pewDiePie", Slot.Type.chest);
			Add("forest", Slot.Type.back);
			Add("mysteryHat", Slot.Type.hat);
			Add("chickenFoot1", Slot.Type.foot1);
			Add("chickenFoot2", Slot.Type.foot2);
			Add("foot1", Slot.Type.foot1);
			Add("foot2", Slot.Type.foot2);
			// The mystery hat turns into the hat when it is put on; while the odd eye is dragged,
			// the default eye stands in its place, and stays when the odd eye is pulled off.
			ChangeDress change = list["mysteryHat"].gameObject.AddComponent<ChangeDress>();
			change.dress = list["hat"];
			list["mysteryHat"].onApply = Event(change.Change);
			ReplaceWhileDragging replace = list["outeye"].gameObject.AddComponent<ReplaceWhileDragging>();
			replace.dress = list["eyesDefault"];
			DragNDrop drag = list["outeye"].GetComponent<DragNDrop>();
			// The replacement's listeners are added after the eye's own begin-drag and drop calls,
			// which Add set first.
			drag.onBeginDrag.AddPersistentListener(replace.OnBeginDrag);
			drag.onDrop.AddPersistentListener(replace.OnDrop);
			list["outeye"].onPullOff = Event(replace.DressUp);
			// The mouth got no collider from Add, so it gets a trigger collider of its own here,
			// along with a Mouth and a SpriteAnimator.
			list["mouth"].gameObject.AddComponent<Mouth>();
			list["mouth"].gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			list["mouth"].gameObject.AddComponent<SpriteAnimator>();
			return list;
		}

		static Duck MakeDuck()
		{
			GameObject holder = Root("DuckHolder");
			GameObject go = Child(holder, "Duck");
			Duck duck = go.AddComponent<Duck>();
			go.AddComponent<DuckAnimator>();
			Slot self = go.AddComponent<Slot>();
			self.type = Slot.Type.duck;
			Slot.Type[] slots = { Slot.Type.body, Slot.Type.foot1, Slot.Type.foot2, Slot.Type.eyes, Slot.Type.glasses, Slot.Type.hat, Slot.Type.back, Slot.Type.neck, Slot.Type.tail, Slot.Type.wingItem, Slot.Type.mouth, Slot.Type.wing, Slot.Type.chest, Slot.Type.skin };
			// The duck's own slot comes first, then one child slot for each of the 14 listed
			// types, 15 slots in all.
			duck.slots = new[] { self }.Concat(slots.Select(s => { Slot slot = Add<Slot>(go, "slot " + s); slot.type = s; return slot; })).ToArray();
			duck.slots.First(s => s.type == Slot.Type.mouth).transform.localPosition = new Vector3(0.6f, 1.5f, 0);
			// The dresses worn by default are the default skin and eyes, the mouth and both plain
			// feet.
			duck.defaultDresses = new List<Dress> { Dresses["skinDefault"], Dresses["eyesDefault"], Dresses["mouth"], Dresses["foot1"], Dresses["foot2"] };
			Exuviation exuviation = Add<Exuviation>(go, "Exuviation");
			// MakeDresses made skinDefault as a Skin, so the cast holds.
			exuviation.defaultSkin = ((Skin)Dresses["skinDefault"]).skin;
			exuviation.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			return duck;
		}

		static List<Mutation> MakeMutations(GameObject content)
		{
			var list = new List<Mutation>();
			T Mutation<T>(string name, Slot.Type slot) where T : Mutation
			{
				T m = Add<T>(content, name);
				m.name = name;
				m.slotType = slot;
				list.Add(m);
				return m;
			}
			// Each chicken foot pairs an original dress with its mutation, the plain foot with the
			// chicken foot, as duck-to-dog does below with the default and zebra skins.
			Mutation foot1 = Mutation<Mutation>("chickenFoot1", Slot.Type.foot1);
			Set(foot1, "originals", new List<Dress> { Dresses["foot1"] });
			Set(foot1, "mutations", new List<Dress> { Dresses["chickenFoot1"] });
			Mutation foot2 = Mutation<Mutation>("chickenFoot2", Slot.Type.foot2);
			Set(foot2, "originals", new List<Dress> { Dresses["foot2"] });
			Set(foot2, "mutations", new List<Dress> { Dresses["chickenFoot2"] });
			ChickenFeet feet = Mutation<ChickenFeet>("ChickenFeet", Slot.Type.feet);
			feet.chickenFoot1 = foot1;
			feet.chickenFoot2 = foot2;
			Mutation dog = Mutation<Mutation>("DuckToDog", Slot.Type.skin);
			Set(dog, "originals", new List<Dress> { Dresses["skinDefault"] });
			Set(dog, "mutations", new List<Dress> { Dresses["skinZebra"] });
			FireEggMutation fire = Mutation<FireEggMutation>("FireEggMutation", Slot.Type.none);
			FireMutationBoom boom = Mutation<FireMutationBoom>("FireMutationBoom", Slot.Type.boom);
			FireMutationFart fart = Mutation<FireMutationFart>("FireMutationFart", Slot.Type.fart);
			FireMutationSpit spit = Mutation<FireMutationSpit>("FireMutationSpit", Slot.Type.spit);
			FirePooHat pooHat = Mutation<FirePooHat>("FirePooHat", Slot.Type.poo);
			pooHat.pooHat = Dresses["pooHat"];
			pooHat.kingPooHat = Dresses["kingPooHat"];
			pooHat.firePooHat = Dresses["firePooHat"];
			pooHat.fireKingPooHat = Dresses["fireKingPooHat"];
			fire.mutationsList = new Mutation[] { boom, fart, spit, pooHat };
			// The part mutations are removed, so the list returned holds ChickenFeet, DuckToDog
			// and FireEggMutation; the removed ones stay reachable through feet and
			// fire.mutationsList.
			foreach (Mutation part in new Mutation[] { foot1, foot2, boom, fart, spit, pooHat })
				list.Remove(part);
			return list;
		}

		// A ticket beside its machine, dragged into it and dropped.
		static Ticket Ticket(GameObject machine, string name, UnityEvent onDrop)
		{
			Ticket ticket = Add<Ticket>(machine, name);
			// Set 300 to the side: under the HUD's 0.01 scale, three world units from its machine.
			ticket.transform.localPosition = new Vector3(300, 0, 0);
			ticket.col = ticket.gameObject.AddComponent<BoxCollider2D>();
			ticket.sr = ticket.gameObject.AddComponent<SpriteRenderer>();
			DragNDrop drag = ticket.gameObject.AddComponent<DragNDrop>();
			// The begin-drag event is empty; only the drop calls anything.
			drag.onBeginDrag = new UnityEvent();
			drag.onDrop = onDrop;
			return ticket;
		}

		// A journal row: pressed, it opens the cupboard.
		static JournalCombination Row(string name)
		{
			JournalCombination row = Prefab<JournalCombination>(name);
			row.ingredients = Enumerable.Range(0, 3).Select(i => Add<SpriteRenderer>(row.gameObject, "ingredient" + i)).ToArray();
			Button(row.gameObject).onPress = Event(row.Pressed);
			return row;
		}

		// A cup of the cupboard game: a tap selects it; its opening clip ends in CupOpened.
		static Cup Cup(Pig pig, int i)
		{
			Cup cup = Add<Cup>(pig.gameObject, "Cup" + i);
			// Cups 0 to 2 sit at x -100, 0 and 100, one world unit apart under the HUD's scale.
			cup.transform.localPosition = new Vector3(-100 + 100 * i, 0, 0);
			SpriteButton tap = Button(cup.gameObject);
			tap.onPress = new UnityEvent();
			tap.onPress.AddPersistentListener(pig, "SelectCup", cup);
			cup.cup = Add<Animator>(cup.gameObject, "cupAnimator");
			cup.cup.eventTriggers.Add("Open");
			cup.cup.length = 0.5f;
			cup.cup.endEvents.Add("AnimEnd");
			// The end call sits on the animator's child, whose OnAnimEnd reports CupOpened to the
			// pig.
			cup.cup.gameObject.AddComponent<OnAnimEnd>().onAnimEnd = Event(pig.CupOpened);
			return cup;
		}

		static T Prefab<T>(string name) where T : Component
		{
			return Runtime.Prefab(name).AddComponent<T>();
		}

		static Task Task(Tasker tasker, string name, params string[] dresses)
		{
			Task task = Add<Task>(tasker.gameObject, name);
			task.taskName = name;
			// The save keys follow the task name, so task0 uses task0launched and task0finished;
			// an unknown dress name throws from the dictionary.
			task.key1 = name + "launched";
			task.key2 = name + "finished";
			task.dresses = dresses.Select(d => Dresses[d]).ToList();
			return task;
		}

		static DuckAnimState State(GameObject holder, Vector3 position, float scale)
		{
			// The parameter part goes on the holder itself, so the pump object carries nine of
			// them and the boom object seven, three regular and four mutated.
			DuckStateParameter p = holder.AddComponent<DuckStateParameter>();
			p.slot = Slot.Type.duck;
			p.position = position;
			p.scale = Vector3.one * scale;
			return new DuckAnimState { parameters = new[] { p } };
		}

		static DuckAnimFrame Frame(params DuckSlotState[] slots)
		{
			DuckAnimFrame frame = ScriptableObject.CreateInstance<DuckAnimFrame>();
			frame.parameters = slots.ToList();
			return frame;
		}

		static Egg Egg(string name, int balloons, float chance, params GameObject[] prefabs)
		{
			Egg egg = Prefab<Egg>(name);
			egg.gameObject.AddComponent<SpriteRenderer>();
			egg.prefabs = prefabs.ToList();
			egg.baloons = balloons;
			SpriteButton tap = egg.gameObject.AddComponent<SpriteButton>();
			tap.shape = SpriteButton.ColliderShape.box;
			tap.size = Vector2.one;
			tap.onDown = new UnityEvent();
			tap.onDown.AddPersistentListener(egg, "Boom", true);
			Set(egg, "chances", new List<float> { chance });
			return egg;
		}

		static FoodFactory Shelf(GameObject parent, Food food, int i)
		{
			FoodFactory factory = Add<FoodFactory>(parent, "Shelf " + food.name);
			factory.foodPrefab = food;
			factory.opened = i < 3;
			// Sets a world position, so shelves 0 to 5 sit one unit apart from x -2.5 to 2.5 at y
			// -4, whatever the parent's scale.
			factory.transform.position = new Vector3(-2.5f + i, -4, 0);
			factory.gameObject.AddComponent<BoxCollider2D>();
			return factory;
		}

		// A UI button whose click the scene wires to a handler, with or without an argument.
		static Button Click(GameObject parent, string name, UnityAction call)
		{
			Button b = Add<Image>(parent, name).gameObject.AddComponent<Button>();
			b.onClick.AddPersistentListener(call);
			return b;
		}

		static Button Click(GameObject parent, string name, UnityEngine.Object target, string method, object argument)
		{
			Button b = Add<Image>(parent, name).gameObject.AddComponent<Button>();
			b.onClick.AddPersistentListener(target, method, argument);
			return b;
		}

		static GameObject Number(string name)
		{
			GameObject go = Runtime.Prefab(name);
			go.AddComponent<SpriteRenderer>();
			Set(go.AddComponent<Number>(), "animLength", 1f);
			return go;
		}

		static DuckAnimation Animation(GameObject parent, string name, float speed, params Vector3[] positions)
		{
			DuckAnimation anim = Add<DuckAnimation>(parent, name);
			anim.speed = speed;
			// One frame per position, each moving only the duck slot.
			anim.frames = positions.Select(p => Frame(new DuckSlotState { slot = Slot.Type.duck, position = p })).ToList();
			return anim;
		}

		// A button on an object of the scene, or on a new child.
		static SpriteButton Button(GameObject go)
		{
			SpriteButton b = go.AddComponent<SpriteButton>();
			b.shape = SpriteButton.ColliderShape.box;
			b.size = Vector2.one;
			return b;
		}

		static SpriteButton Button(GameObject parent, string name)
		{
			SpriteButton b = Add<SpriteButton>(parent, name);
			b.shape = SpriteButton.ColliderShape.box;
			b.size = Vector2.one;
			return b;
		}

		static GameCycle.CycleStep Step(string name, GameObject go, string method, string owner, UnityAction start, UnityAction end)
		{
			// A step with no start or end calls gets an empty event rather than null.
			var step = new GameCycle.CycleStep { name = name, onStepStart = start == null ? new UnityEvent() : Event(start), onStepEnd = end == null ? new UnityEvent() : Event(end) };
			step.step = new GameCycleStep();
			// The GameCycleStep is given its object, method name and owner name through
			// reflection.
			Set(step.step, "go", go);
			Set(step.step, "methodName", method);
			Set(step.step, "methodOwnerName", owner);
			return step;
		}
	}
}
