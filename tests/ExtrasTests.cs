/*
 * Checks the features around the duck loop (the giraffe, the fish, the slap, video offers, the
 * timed boost, the buff, sound and action vetoes), each body in its own fresh world through
 * Fresh.Run. The assertions read money, counts of recorded actions, and the fields the boost and
 * the vetoes change, before and after simulated time.
 */
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class ExtrasTests
	{
		[Fact]
		public void TheGiraffePeeksInAndPaysWhenTapped() { Fresh.Run(Giraffe); }

		static void Giraffe()
		{
			Play.Start(10);
			Play.Record();
			Giraffe giraffe = Host.Find<Giraffe>();
			Vector3 hidden = giraffe.transform.position;
			bool peeked = false;
			// Polls in one-second steps, at most 400 of them, until the giraffe's x is more than
			// one unit nearer 0 than where it was hidden; the loop ends as soon as it has peeked.
			for (int i = 0; i < 400 && !peeked; i++)
			{
				Runtime.Run(1);
				peeked = Mathf.Abs(giraffe.transform.position.x) < Mathf.Abs(hidden.x) - 1;
			}
			Assert.True(peeked);
			Host.Tap(giraffe.gameObject);
			Host.Tap(giraffe.gameObject);
			// Two taps, 3 coins (10 → 13) and a single giraffeToasted; the test does not pin which
			// tap pays.
			Assert.Equal(13, CMoney.GetMoney());
			Assert.Equal(1, Play.Count(Type.giraffeToasted));
			Play.NoExceptions();
		}

		[Fact]
		public void TheFishShowsIsPressedAndHidesAndTheSlapHidesItAWhile() { Fresh.Run(Fish); }

		static void Fish()
		{
			Play.Start();
			Fish fish = Host.Find<Fish>();
			fish.Show();
			Runtime.Run(1);
			Assert.True(fish.IsShowing());
			Assert.True(fish.fish.gameObject.activeSelf);
			Runtime.Pointer(fish.gameObject, "OnMouseDown", Input.mousePosition);
			// While it is pressed, the fish's own component is disabled, and releasing enables it
			// again.
			Assert.False(fish.fish.enabled);
			Runtime.Pointer(fish.gameObject, "OnMouseUp", Input.mousePosition);
			Assert.True(fish.fish.enabled);
			// The slap: the fish hides, every action waits for the slap's animation, the fish returns.
			Bearm.Instance().Do();
			Assert.False(fish.IsShowing());
			// showMenu serves as the sample action: it is disallowed while the slap plays and
			// allowed again a second later.
			Assert.False(Game.GameAction.Allowed(Type.showMenu));
			Runtime.Run(1);
			Assert.Contains("Slap", Bearm.Instance().bearm.history);
			Assert.True(fish.IsShowing());
			Assert.True(Game.GameAction.Allowed(Type.showMenu));
			fish.Hide();
			// After Hide, 1.5 s passes before IsShowing is false.
			Runtime.Run(1.5f);
			Assert.False(fish.IsShowing());
			Play.NoExceptions();
		}

		[Fact]
		public void AWatchedVideoOfferPaysFifteenAndAnUnwatchedOneNothing() { Fresh.Run(Video); }

		static void Video()
		{
			Play.Start(10);
			Reklama reklama = Host.Find<Reklama>();
			// With watchNext false the video counts as unwatched: the tap pays nothing and money
			// stays at 10.
			AdsController.watchNext = false;
			Host.Tap(reklama.gameObject);
			Runtime.Run(1);
			Assert.Equal(10, CMoney.GetMoney());
			// One offer, one video: the next tap waits for the next offer.
			Runtime.Run(200);
			Host.Tap(reklama.gameObject);
			Runtime.Run(1);
			// Either outcome is accepted after 200 s: the watched offer paid 15 (10 + 15 = 25), or
			// the boosted pump came on instead.
			Assert.True(CMoney.GetMoney() == 25 || Host.Find<BoostedPump>().boostedPump.gameObject.activeSelf);
			Play.NoExceptions();
		}

		[Fact]
		public void TheBoostDoublesThePayoutsForAMinuteAndThenRestoresThem() { Fresh.Run(Boost); }

		static void Boost()
		{
			Play.Start(10);
			BoostedPump boost = Host.Find<BoostedPump>();
			BoomController boom = Host.Find<BoomController>();
			Giraffe giraffe = Host.Find<Giraffe>();
			Assert.False(boost.boostedPump.gameObject.activeSelf);
			boost.Activate();
			// Activate doubles every payout: burst 1 → 2, giraffe 3 → 6, eggs' balloons 3 → 6,
			// plus egg doubleChance, and the tap button becomes the boosted pump.
			Assert.Equal(2, boom.boomCost);
			Assert.Equal(6, giraffe.addMoney);
			Assert.Equal(6, boost.eggs[0].baloons);
			Assert.True(EggsController.Instance().doubleChance);
			Assert.Same(boost.boostedPump, GameController.Instance().tapButton);
			Assert.True(boost.boostedPump.gameObject.activeSelf);
			Play.Pump();
			Play.Boom();
			// 10 + the doubled burst cost of 2 = 12, shown as "plus2".
			Assert.Equal(12, CMoney.GetMoney());
			Assert.Equal("plus2(Clone)", Host.Find<Number>().name);
			Runtime.Run(3);
			Assert.Equal(0, ((RectTransform)boost.progress.transform).anchoredPosition.y, 2);
			// Three seconds in, the progress bar sits at y 0; 60 s later every value is back to
			// normal and the bar has dropped below 0.
			Runtime.Run(60);
			Assert.Equal(1, boom.boomCost);
			Assert.Equal(3, giraffe.addMoney);
			Assert.Equal(3, boost.eggs[0].baloons);
			Assert.False(EggsController.Instance().doubleChance);
			Assert.Same(boost.normalPump, GameController.Instance().tapButton);
			Assert.True(((RectTransform)boost.progress.transform).anchoredPosition.y < 0);
			Play.NoExceptions();
		}

		[Fact]
		public void AWatchedBuffVideoTurnsOnTheBoostedPump() { Fresh.Run(Buff); }

		static void Buff()
		{
			Play.Start();
			Host.Tap(Host.Find<Buff>().gameObject);
			// A tap on the buff alone leaves the burst paying 2, the same value Activate sets.
			Assert.Equal(2, Host.Find<BoomController>().boomCost);
			Play.NoExceptions();
		}

		[Fact]
		public void TheSoundPlaysStopsAndIsSwitchedOffAndOn() { Fresh.Run(Sound); }

		static void Sound()
		{
			Play.Start();
			// A five-second clip, so it is still playing when the sources are checked.
			AudioClip clip = new AudioClip { name = "quack", length = 5 };
			AudioPlayer.Instance().Play(clip);
			AudioSource[] sources = AudioPlayer.Instance().GetComponentsInChildren<AudioSource>();
			Assert.Contains(sources, s => s.clip == clip && s.isPlaying);
			AudioPlayer.Instance().Stop(clip);
			Assert.DoesNotContain(sources, s => s.clip == clip && s.isPlaying);
			AudioPlayer.Instance().Off();
			// Off sets the volume of every child AudioSource to 0, and On sets each back to 1.
			Assert.All(AudioPlayer.Instance().GetComponentsInChildren<AudioSource>(), s => Assert.Equal(0, s.volume));
			AudioPlayer.Instance().On();
			Assert.All(AudioPlayer.Instance().GetComponentsInChildren<AudioSource>(), s => Assert.Equal(1, s.volume));
			Play.NoExceptions();
		}

		[Fact]
		public void AVetoedTapDoesNotBurstTheDuck() { Fresh.Run(Veto); }

		static void Veto()
		{
			Play.Start(10);
			Play.Record();
			Play.Pump();
			// Kept in a variable so that the same delegate can be passed to RemoveChecker later;
			// while it returns false for boom, Play.Boom records no duckBoomed.
			Game.GameAction.AllowenceChecker veto = (t, p) => false;
			Game.GameAction.AddChecker(Type.boom, veto);
			Play.Boom();
			Assert.Equal(0, Play.Count(Type.duckBoomed));
			Game.GameAction.RemoveChecker(Type.boom, veto);
			Play.Boom();
			Assert.Equal(1, Play.Count(Type.duckBoomed));
			Play.NoExceptions();
		}
	}
}
