/*
 * Plays through the menu, shop and reward screens and checks what each press leaves in the UI, in
 * PlayerPrefs, in CMoney and in the recorded game actions. Purchases pay only after
 * StoreStandIn.PayNextPurchase, so each coin amount below can be traced from the balance passed to
 * Play.Start through each paid pack or reward. Play.Record is called after start-up so that counts
 * cover only the presses that follow. Runtime.Run gives animations and timed checks their seconds
 * before a position or flag is read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class ShopTests
	{
		/// <summary>
		/// Shortcut to the menu panel, whose anchored y is 290 once the menu has slid open.
		/// </summary>
		static RectTransform Panel { get { return UI.Instance().panelMenu; } }

		[Fact]
		public void TheMenuOpensSwitchesPagesAndBackClosesItThenAsksToExit() { Fresh.Run(Menu); }

		static void Menu()
		{
			Play.Start();
			Play.Record();
			Host.Click("btnMenu");
			Runtime.Run(1);
			Assert.Equal(290, Panel.anchoredPosition.y, 1);
			Assert.Equal(1, Play.Count(Type.showMenu));
			// The tap button is hidden while the menu is open.
			Assert.False(GameController.Instance().tapButton.gameObject.activeSelf);
			Host.Click("btnIAP");
			Runtime.Run(1);
			// The IAP page puts the section strip at x −840. From Options, btnRight moves the
			// strip to −1858 and shifts both arrow buttons.
			Assert.Equal(-840, UI.Instance().sections.localPosition.x, 0);
			Host.Click("btnOptions");
			Runtime.Run(1);
			Assert.Equal(2, UI.Instance().bRight.anchoredPosition.x, 1);
			Host.Click("btnRight");
			Runtime.Run(1);
			Assert.Equal(-1858, UI.Instance().sections.localPosition.x, 0);
			Assert.Equal(-2, UI.Instance().bLeft.anchoredPosition.x, 1);
			Assert.Equal(62, UI.Instance().bRight.anchoredPosition.x, 1);
			// Three page presses record two menuSelected actions.
			Assert.Equal(2, Play.Count(Type.menuSelected));
			// Back: the menu closes; with nothing open, the exit dialog; Back again says no.
			Runtime.PressKey(KeyCode.Escape);
			Runtime.Run(1);
			Assert.Equal(1, Play.Count(Type.hideMenu));
			Assert.False(UI.Instance().IsMenuShowed());
			Runtime.PressKey(KeyCode.Escape);
			// One frame is enough for the exit popup to appear.
			Runtime.Step();
			Assert.True(Popup.Instance().IsShowing());
			Runtime.PressKey(KeyCode.Escape);
			Runtime.Run(1);
			Assert.False(Popup.Instance().IsShowing());
			// Back on the exit popup closes it without requesting quit.
			Assert.False(Runtime.QuitRequested);
			Play.NoExceptions();
		}

		[Fact]
		public void TheMenuStaysClosedAtThreeEatenFoodsAndUnderADialog() { Fresh.Run(MenuBlocked); }

		static void MenuBlocked()
		{
			Play.Start();
			// The reset dialog is open, so the menu press is ignored; btnNo then closes the
			// dialog.
			Host.Click("btnReset");
			Host.Click("btnMenu");
			Runtime.Run(1);
			Assert.False(UI.Instance().IsMenuShowed());
			Host.Click("btnNo");
			Runtime.Run(1);
			Play.Feed(0);
			Play.Feed(1);
			Play.Feed(2);
			Host.Click("btnMenu");
			Runtime.Run(1);
			// With three foods eaten, the menu press is ignored again.
			Assert.False(UI.Instance().IsMenuShowed());
			Play.NoExceptions();
		}

		[Fact]
		public void TheSoundSwitchIsSavedAndMutesThePlayer() { Fresh.Run(Sound); }

		static void Sound()
		{
			Play.Start();
			Host.Click("btnSound");
			// A "musicOffOn" of 1 goes with muting: every AudioSource under the AudioPlayer is at
			// volume 0 and the button shows the off sprite. A second click stores 0 and brings the
			// volume back to 1.
			Assert.Equal(1, PlayerPrefs.GetInt("musicOffOn"));
			Assert.All(AudioPlayer.Instance().GetComponentsInChildren<AudioSource>(), s => Assert.Equal(0, s.volume));
			Assert.Same(UI.Instance().sSoundOff, UI.Instance().btnSound.sprite);
			Host.Click("btnSound");
			Assert.Equal(0, PlayerPrefs.GetInt("musicOffOn"));
			Assert.All(AudioPlayer.Instance().GetComponentsInChildren<AudioSource>(), s => Assert.Equal(1, s.volume));
			Play.NoExceptions();
		}

		[Fact]
		public void FoodsPastTheLocksOrTheCoinsAreDisabled() { Fresh.Run(Locks); }

		static void Locks()
		{
			Play.Start(2);
			FoodFactory[] foods = UI.Instance().foods;
			// Starting with 2 coins, foods 0 and 1 are active. Food 2 is opened but inactive, and
			// foods 3 and up stay behind lock1.
			Assert.Equal(new[] { true, true, false, false, false, false }, foods.Select(f => f.active));
			Assert.Equal(new[] { true, true, true, false, false, false }, foods.Select(f => f.opened));
			Assert.True(UI.Instance().lock1.gameObject.activeSelf);
			Assert.Equal("2", UI.Instance().money.text);
			GameController.Instance().AddMoney(10);
			Assert.Equal("12", UI.Instance().money.text);
			// Ten more coins, 12 in all, make food 2 active, while food 3 stays off as long as
			// lock1 shows.
			Assert.Equal(new[] { true, true, true, false, false, false }, foods.Select(f => f.active));
			Play.NoExceptions();
		}

		[Fact]
		public void OpeningTheNextFoodUnlocksItAndThenOffersADiscount() { Fresh.Run(Unlock); }

		// The first task's end opens the fourth food.
		static void Unlock()
		{
			Play.Start(50);
			Play.Record();
			Play.Wear("glasses");
			Play.Wear("scarf");
			Play.TakeReward(false);
			// Finishing the task stores flyLock 1, raises the available foods to four, hides lock1
			// and activates food 3.
			Assert.Equal(1, PlayerPrefs.GetInt("flyLock"));
			Assert.Equal(4, GameController.Instance().avaliableFoods);
			Assert.False(UI.Instance().lock1.gameObject.activeSelf);
			Assert.True(UI.Instance().foods[3].active);
			Assert.Equal(1, Play.Count(Type.newFoodOpened));
			// The unlock popup is showing. After btnYesCenter and 1.5 seconds a popup shows again,
			// and the first discount is now active.
			Assert.True(Popup.Instance().IsShowing());
			Host.Click("btnYesCenter");
			Runtime.Run(1.5f);
			Assert.True(Popup.Instance().IsShowing());
			Assert.Equal(1, PlayerPrefs.GetInt("Discountdiscount0Active"));
			Play.NoExceptions();
		}

		[Fact]
		public void CoinPacksPayOnlyWhenTheStorePays() { Fresh.Run(Buy); }

		static void Buy()
		{
			Play.Start(10);
			Play.Record();
			Host.Click("btnPlus100");
			// Without PayNextPurchase the pack neither pays nor records a purchase.
			Assert.Equal(10, CMoney.GetMoney());
			Assert.Equal(0, Play.Count(Type.purchase) + Play.Count(Type.firstPurchase));
			StoreStandIn.PayNextPurchase();
			Host.Click("btnPlus600");
			// Paid, the 600 pack takes the balance from 10 to 610 and counts as the first
			// purchase. The next paid 100 pack makes it 710 and counts as a plain purchase.
			Assert.Equal(610, CMoney.GetMoney());
			Assert.Equal(1, Play.Count(Type.firstPurchase));
			StoreStandIn.PayNextPurchase();
			Host.Click("btnPlus100");
			Assert.Equal(710, CMoney.GetMoney());
			Assert.Equal(1, Play.Count(Type.purchase));
			// The price of product index 1 from IAPController matches the UI price label.
			Assert.Equal("$5.99", IAPController.Instance().GetPrice(1));
			Assert.Equal("$5.99", UI.Instance().prices[1].text);
			// A paid discounted pack ends its discount.
			Discounts.Instance().OpenNextDiscount();
			Assert.Equal(1, PlayerPrefs.GetInt("Discountdiscount0Active"));
			StoreStandIn.PayNextPurchase();
			Host.Click("btnYes");
			// The discount popup's btnYes buys 600 coins, so 710 + 600 = 1310, and the discount
			// flag drops to 0.
			Assert.Equal(1310, CMoney.GetMoney());
			Assert.Equal(0, PlayerPrefs.GetInt("Discountdiscount0Active"));
			Play.NoExceptions();
		}

		[Fact]
		public void ADiscountRunsADayWithItsOfferAndThenExpires() { Fresh.Run(Discount); }

		static void Discount()
		{
			Play.Start(10);
			Discounts.Instance().OpenNextDiscount();
			Assert.True(Popup.Instance().IsShowing());
			Assert.True(Discounts.Instance().discounts[0].IsActive());
			// Opening the next discount shows its popup, activates discount 0 and stores
			// CurrDiscount as 1.
			Assert.Equal(1, PlayerPrefs.GetInt("CurrDiscount"));
			// Unpaid: the offer stays.
			Host.Click("btnYes");
			Assert.Equal(10, CMoney.GetMoney());
			Assert.True(Discounts.Instance().discounts[0].IsActive());
			// A day later it is over.
			PlayerPrefs.SetString("Discountdiscount0Expire", System.DateTime.Now.AddMinutes(-1).ToString());
			Runtime.Run(62);
			Assert.False(Discounts.Instance().discounts[0].IsActive());
			Assert.Equal(0, PlayerPrefs.GetInt("Discountdiscount0Active"));
			Play.NoExceptions();
		}

		[Fact]
		public void TheDailyPrizeEggPaysFiftyOnItsTwelfthTapOnceADay() { Fresh.Run(Prize); }

		static void Prize()
		{
			// Setting lastDay a day back makes this start a new day, so the prize is offered
			// within five seconds.
			PlayerPrefs.SetString("lastDay", System.DateTime.Now.AddDays(-1).ToString());
			Play.Start(10);
			DailyPrize prize = Host.Find<DailyPrize>();
			Runtime.Run(5);
			Assert.Equal(1, PlayerPrefs.GetInt("DailyPrizeActive"));
			Assert.Contains("Show", prize.offerHand.history);
			Host.Click("btnDailyPrize");
			Assert.True(prize.egg.gameObject.activeSelf);
			// Closed unbroken, the egg is offered again.
			Host.Tap(prize.egg.gameObject);
			Host.Click("btnClosePrize");
			Runtime.Run(1);
			// Closing hides the egg and shows the offer hand again, while DailyPrizeActive stays
			// 1.
			Assert.False(prize.egg.gameObject.activeSelf);
			Assert.Equal("Show", prize.offerHand.history.Last());
			Assert.Equal(1, PlayerPrefs.GetInt("DailyPrizeActive"));
			Host.Click("btnDailyPrize");
			// Eleven taps, each followed by 0.1 seconds, leave the balance at 10. The twelfth tap
			// pays 50, making 60, and clears the flag.
			for (int i = 0; i < 11; i++)
			{
				Host.Tap(prize.egg.gameObject);
				Runtime.Run(0.1f);
			}
			Assert.Equal(10, CMoney.GetMoney());
			Host.Tap(prize.egg.gameObject);
			Runtime.Run(0.1f);
			Assert.Equal(60, CMoney.GetMoney());
			Assert.Equal(0, PlayerPrefs.GetInt("DailyPrizeActive"));
			// After 63 more seconds the prize is still not offered again on the same day.
			Runtime.Run(63);
			Assert.Equal(0, PlayerPrefs.GetInt("DailyPrizeActive"));
			Play.NoExceptions();
		}

		[Fact]
		public void TheResetAndExitDialogsDoWhatTheyAsk() { Fresh.Run(Dialogs); }

		static void Dialogs()
		{
			Play.Start();
			Play.Record();
			Host.Click("btnReset");
			// The reset popup shows both Yes and No, and Yes records one fullReset.
			Assert.True(Popup.Instance().btnYes.activeSelf);
			Assert.True(Popup.Instance().btnNo.activeSelf);
			Host.Click("btnYes");
			Assert.Equal(1, Play.Count(Type.fullReset));
			Runtime.Run(1);
			Assert.False(Popup.Instance().IsShowing());
			// With no popup or menu open, Back shows the exit popup, and Yes there requests quit.
			Runtime.PressKey(KeyCode.Escape);
			Runtime.Step();
			Host.Click("btnYes");
			Assert.True(Runtime.QuitRequested);
			Play.NoExceptions();
		}

		[Fact]
		public void TheSocialPageIsOpenedAndPaysOncePerIndex() { Fresh.Run(Social); }

		static void Social()
		{
			Play.Start(10);
			Host.Click("btnSocial");
			// The first press opens the page, pays 20 (10 to 30) and hides bonus image 0. The
			// second press opens the page again but pays nothing.
			Assert.Equal(new[] { "https://fb.example/duck" }, Runtime.OpenedUrls);
			Assert.Equal(30, CMoney.GetMoney());
			Assert.False(UI.Instance().imgBonus[0].gameObject.activeSelf);
			Host.Click("btnSocial");
			Assert.Equal(2, Runtime.OpenedUrls.Count);
			Assert.Equal(30, CMoney.GetMoney());
			Play.NoExceptions();
		}

		[Fact]
		public void ASelfieIsSharedAndTheFirstPaysTwenty() { Fresh.Run(Selfie); }

		static void Selfie()
		{
			Play.Start(10);
			Host.Click("btnSelfie");
			// A second press during the flash takes no second selfie.
			Host.Click("btnSelfie");
			Runtime.Run(2);
			Assert.Single(NativeShare.shared);
			// The shared file ends in "screenshot.png". The first selfie pays 20 (10 to 30), and
			// FirstShare reads 0 afterwards.
			Assert.EndsWith("screenshot.png", NativeShare.shared[0]);
			Assert.Equal(30, CMoney.GetMoney());
			Assert.Equal(0, PlayerPrefs.GetInt("FirstShare"));
			// The next selfie is shared too, unpaid.
			Host.Click("btnSelfie");
			Runtime.Run(2);
			// The second selfie adds a second shared file and leaves the balance at 30.
			Assert.Equal(2, NativeShare.shared.Count);
			Assert.Equal(30, CMoney.GetMoney());
			Play.NoExceptions();
		}
	}
}
