/*
 * Drives the duck's main loop (pumping, bursting, eggs and the walk-in) with scripted taps and
 * simulated time, and checks positions, money, state fields and counts of recorded game actions.
 * Each fact hands a static body to Fresh.Run, so every body starts in a newly loaded world with
 * empty statics and its own PlayerPrefs folder. Bodies call Play.Start first, then usually
 * Play.Record, because the action counts read later come from that recording. Setting
 * EggsController's createNow to 0 before a burst is how these bodies get an egg to find and tap
 * afterwards.
 */
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class CycleTests
	{
		/// <summary>
		/// The body must stay a static method of this assembly, because Fresh resolves it by
		/// metadata token in the reloaded Tests assembly and invokes it with a null target.
		/// </summary>
		[Fact]
		public void TheCycleWalksInPumpsBurstsLaysAndStartsAgain() { Fresh.Run(Cycle); }

		static void Cycle()
		{
			Play.Start();
			Play.Record();
			// Zeroed ahead of the burst so that an egg exists a second later; the Host.Find<Egg>
			// below would find nothing otherwise.
			EggsController.Instance().createNow = 0;
			Play.Pump();
			Play.Boom();
			Runtime.Run(1);
			Host.Tap(Host.Find<Egg>().gameObject);
			Runtime.Run(3);
			// Where(steps.Contains) keeps only these five types, in recorded order, so unrelated
			// actions in between are ignored, but a missing, repeated or reordered one fails the
			// equality.
			Type[] steps = { Type.duckInflated, Type.duckBoomed, Type.createEgg, Type.eggCollected, Type.duckCameIn };
			Assert.Equal(steps, Play.Actions.Where(steps.Contains).ToArray());
			// The passed tutorial's step is gone from the second pass on: the pump is step 1 now.
			Assert.Equal(4, GameCycle.Instance().steps.Count);
			Assert.Equal(1, GameCycle.Instance().GetCurrentStep());
			Play.NoExceptions();
		}

		[Fact]
		public void TheWalkInPlaysItsAnimationAndDressesTheDuck() { Fresh.Run(WalkIn); }

		static void WalkIn()
		{
			Play.Start();
			Play.Record();
			EggsController.Instance().createNow = 0;
			Play.Pump();
			Play.Boom();
			// Checked right after the burst and before the egg tap: the duck already stands at
			// world x -6, to three decimals, waiting to walk in.
			Assert.Equal(-6, Duck.Instance().transform.position.x, 3);
			Runtime.Run(1);
			Host.Tap(Host.Find<Egg>().gameObject);
			Runtime.Run(0.5f);
			// The walk's first key puts the duck at -6; the smoother brings it in.
			Assert.True(Duck.Instance().transform.localPosition.x > -6);
			// Two seconds after the egg tap (0.5 plus 1.5) the walk-in is over: local x is 0 to
			// three decimals and duckCameIn was recorded once.
			Runtime.Run(1.5f);
			Assert.Equal(0, Duck.Instance().transform.localPosition.x, 3);
			Assert.Equal(1, Play.Count(Type.duckCameIn));
			Assert.NotNull(Duck.Instance().GetDress(Slot.Type.mouth));
			Play.NoExceptions();
		}

		[Fact]
		public void AnAnimationSmoothsTheDuckTowardTheNextKeysScaleAndRotation() { Fresh.Run(Smooth); }

		static void Smooth()
		{
			Play.Start();
			// A two-key animation built in code: key s scales the duck slot by s and turns it 90 ×
			// (s − 1) degrees about z, so key 1 is scale 1 at 0° and key 2 is scale 2 at 90°.
			DuckAnimation anim = new GameObject("grow").AddComponent<DuckAnimation>();
			anim.speed = 1;
			anim.frames = new[] { 1f, 2f }.Select(s =>
			{
				DuckAnimFrame frame = ScriptableObject.CreateInstance<DuckAnimFrame>();
				frame.parameters = new System.Collections.Generic.List<DuckSlotState> { new DuckSlotState { slot = Slot.Type.duck, scale = Vector3.one * s, rotation = new Vector3(0, 0, 90 * (s - 1)) } };
				return frame;
			}).ToList();
			Duck.Instance().GetComponent<DuckAnimator>().Play(anim, 1);
			Runtime.Run(0.5f);
			// At speed 1, half a second in, the duck sits midway between the keys: scale (1 + 2) /
			// 2 = 1.5 and angle (0 + 90) / 2 = 45.
			Assert.Equal(1.5f, Duck.Instance().transform.localScale.x, 1);
			Assert.Equal(45, Duck.Instance().transform.localEulerAngles.z, 0);
			// A single key has none after it to smooth toward.
			anim.frames.RemoveAt(0);
			Runtime.Run(1);
			Duck.Instance().GetComponent<DuckAnimator>().Play(anim, 1);
			// Asserted straight after Play with no time run: with only the scale-2 key left, that
			// key's scale is applied at once.
			Assert.Equal(2, Duck.Instance().transform.localScale.x, 1);
			Play.NoExceptions();
		}

		[Fact]
		public void ThePumpRaisesThePressureThroughTheStates() { Fresh.Run(Pump); }

		static void Pump()
		{
			Play.Start();
			Play.Record();
			InflateController inflate = Host.Find<InflateController>();
			GameObject tap = GameController.Instance().tapButton.gameObject;
			Host.Tap(tap);
			// A single tap from rest gives pressure 0.15 and state 1.
			Assert.Equal(0.15f, inflate.pressure, 2);
			Assert.Equal(1, inflate.currState);
			// A tap inside the cooldown is ignored.
			Host.Tap(tap);
			// Less than 0.15, not the 0.30 a counted second tap would give, is how the test sees
			// the tap inside the cooldown add nothing.
			Assert.True(inflate.pressure < 0.15f);
			Play.Pump();
			Assert.Equal(8, inflate.currState);
			// State 8 is the scene's largest pose.
			Assert.Equal(1.8f, Duck.Instance().transform.localScale.x, 3);
			// Many taps but a single duckInflated: the action marks the end of the whole pumping,
			// not each tap.
			Assert.Equal(1, Play.Count(Type.duckInflated));
			Play.NoExceptions();
		}

		[Fact]
		public void PressureIsCappedAndDeflatingFromSixMakesPoo() { Fresh.Run(PumpRules); }

		static void PumpRules()
		{
			Play.Start();
			InflateController inflate = Host.Find<InflateController>();
			// A faster inflate speed so that four taps half a second apart reach the top; the
			// pressure must end above 1.2 but never over 1.35.
			inflate.inflateSpeed = 0.5f;
			GameObject tap = GameController.Instance().tapButton.gameObject;
			for (int i = 0; i < 4; i++)
			{
				Host.Tap(tap);
				Runtime.Run(0.5f);
			}
			Assert.True(inflate.pressure <= 1.35f);
			Assert.True(inflate.pressure > 1.2f);
			EggsController.Instance().createNow = 0;
			Play.Boom();
			Runtime.Run(1);
			Host.Tap(Host.Find<Egg>().gameObject);
			Runtime.Run(2);
			// Next round: up to state 6, then left to deflate.
			inflate.inflateSpeed = 0.2f;
			while (inflate.currState != 6)
			{
				Host.Tap(tap);
				Runtime.Run(0.5f);
			}
			// Eight seconds untouched from state 6 end in state 9 with the poo animation shown;
			// 1.5 s later a Poo object exists.
			Runtime.Run(8);
			Assert.Equal(9, inflate.currState);
			Assert.True(inflate.pooAnim.activeSelf);
			Runtime.Run(1.5f);
			Assert.NotNull(Host.Find<Poo>());
			Play.NoExceptions();
		}

		[Fact]
		public void ATapOnTheFloatingDuckBurstsItForCoins() { Fresh.Run(Boom); }

		static void Boom()
		{
			// Money counts from the 10 passed here: the burst below brings it to 11.
			Play.Start(10);
			Play.Record();
			Duck.Instance().DressUp(Scenes.Game.Dresses["hat"], true);
			Play.Pump();
			Play.Boom();
			Assert.Equal(11, CMoney.GetMoney());
			Assert.Equal(1, Play.Count(Type.duckBoomed));
			// The hat put on before pumping is no longer in the hat slot after the burst.
			Assert.Null(Duck.Instance().GetDress(Slot.Type.hat));
			// The "+1" rises for its animation's length, then goes.
			Assert.Equal("plus1(Clone)", Host.Find<Number>().name);
			Runtime.Run(0.6f);
			Assert.Null(Host.Find<Number>());
			// The shadow follows the floating duck.
			Play.Pump();
			// The shadow's x must lie within 0.25 to the left of the duck's x, inclusive at both
			// ends.
			Assert.InRange(Host.Find<Shadow>().transform.position.x, Duck.Instance().transform.position.x - 0.25f, Duck.Instance().transform.position.x);
			Play.NoExceptions();
		}

		[Fact]
		public void EggsPayWhenTappedAndBreakOnTheGround() { Fresh.Run(Eggs); }

		static void Eggs()
		{
			Play.Start(10);
			Play.Record();
			EggsController.Instance().createNow = 0;
			Play.Pump();
			Play.Boom();
			Runtime.Run(0.5f);
			Egg egg = Host.Find<Egg>();
			Assert.Equal("egg(Clone)", egg.name);
			Host.Tap(egg.gameObject);
			// 10 + 1 for the burst + 3 for the tapped egg = 14.
			Assert.Equal(14, CMoney.GetMoney());
			Assert.Equal(1, Play.Count(Type.eggCollected));
			Runtime.Run(3);
			// The next egg is left to fall.
			EggsController.Instance().createNow = 0;
			Play.Pump();
			Play.Boom();
			Runtime.Run(5);
			Assert.Equal(1, Play.Count(Type.eggBroken));
			// The second burst adds 1 (14 → 15) and the egg left to fall adds nothing, though
			// eggBroken is recorded once.
			Assert.Equal(15, CMoney.GetMoney());
			Play.NoExceptions();
		}
	}
}
