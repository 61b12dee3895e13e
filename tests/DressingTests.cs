using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class DressingTests
	{
		[Fact]
		public void CreaturesCrawlClimbAwayAndMeetPooOnTheField() { Fresh.Run(Creatures); }

		static void Creatures()
		{
			PlayerPrefs.SetInt("flyLock", 1);
			Play.Start();
			Play.Record();
			// A worm dropped on the field falls to the ground and crawls left.
			Host.Drag(UI.Instance().foods[0].gameObject, new Vector3(2, 0, 0));
			Runtime.Run(2);
			Worm worm = Host.Find<Worm>();
			Assert.Equal(Ground.level, worm.transform.position.y, 3);
			Assert.True(worm.transform.position.x < 2);
			// Picked up again from the field and dropped in the mouth, it is eaten.
			Host.Drag(worm.gameObject, Play.Mouth);
			Runtime.Run(0.5f);
			Assert.Equal(1, Play.Count(Type.foodEaten));
			// A spider climbs its thread and flees.
			Host.Drag(UI.Instance().foods[1].gameObject, new Vector3(-1, 2, 0));
			Runtime.Run(16);
			Assert.Equal(1, Play.Count(Type.spiderFled));
			Assert.Null(Host.Find<Spider>());
			// Poo dragged onto a fly gives the rainbow tail.
			Host.Drag(UI.Instance().foods[3].gameObject, new Vector3(-1, 1, 0));
			Food poo = (Food)Object.Instantiate(Scenes.Game.Poo, new Vector3(-2.4f, -1.4f, 0), Quaternion.identity);
			Runtime.Step();
			Host.Drag(poo.gameObject, Host.Find<Fly>().transform.position);
			Assert.Equal(1, Play.Count(Type.rainbowtail));
			Play.NoExceptions();
		}

		[Fact]
		public void DressesArePutOnPulledOffAndRestoredAtTheNextStart() { Fresh.Twice(DressAndUndress, Restored); }

		static void DressAndUndress()
		{
			Play.Start();
			Play.Record();
			// The combination's mystery hat turns into the hat as it is put on.
			Play.Feed(1);
			Play.Feed(0);
			Play.Feed(0);
			Host.Tap(GameController.Instance().newDressButton.gameObject);
			Dress hat = Scenes.Game.Dresses["hat"];
			Assert.True(Duck.Instance().IsDressed(hat));
			Assert.Same(hat, Duck.Instance().GetDress(Slot.Type.hat).prefab);
			Assert.Equal(1, PlayerPrefs.GetInt("hat"));
			// Pulled off: dragged well away from its place on the duck.
			Host.Drag(Duck.Instance().GetDress(Slot.Type.hat).gameObject, new Vector3(3, 3, 0));
			Runtime.Step();
			Assert.False(Duck.Instance().IsDressed(hat));
			Assert.Null(Duck.Instance().GetDress(Slot.Type.hat));
			Assert.Equal(-1, PlayerPrefs.GetInt("hat"));
			// A short drag snaps back.
			Duck.Instance().DressUp(hat, true);
			Host.Drag(Duck.Instance().GetDress(Slot.Type.hat).gameObject, Duck.Instance().GetDress(Slot.Type.hat).transform.position + new Vector3(0.2f, 0, 0));
			Assert.True(Duck.Instance().IsDressed(hat));
			// A skin, and the whole outfit pulled off by dragging the duck.
			Skin zebra = (Skin)Scenes.Game.Dresses["skinZebra"];
			Duck.Instance().DressUp(zebra, true);
			Assert.Same(zebra.skin, Duck.Instance().skin);
			// The skin's copy (hidden after its start) follows.
			Assert.Same(zebra.skin, Runtime.Objects.First(o => o.name == "CopySkin").GetComponent<MaskedSprite>().skin);
			// While the odd eye is dragged, the default eye stands in its place, and stays once the
			// odd eye is pulled off.
			Dress eye = Scenes.Game.Dresses["eyesDefault"];
			Duck.Instance().DressUp(Scenes.Game.Dresses["outeye"], true);
			Runtime.Step();
			GameObject outeye = Duck.Instance().GetDress(Slot.Type.eyes).gameObject;
			Runtime.Pointer(outeye, "OnMouseDown", Camera.main.WorldToScreenPoint(outeye.transform.position));
			Runtime.Step();
			Assert.Single(Object.FindObjectsOfType<Dress>(), d => d.prefab == eye);
			Vector3 away = Camera.main.WorldToScreenPoint(new Vector3(3, 3, 0));
			Runtime.Pointer(outeye, "OnMouseDrag", away);
			Runtime.Step();
			Runtime.Pointer(outeye, "OnMouseUp", away);
			Runtime.Step();
			Assert.Same(eye, Duck.Instance().GetDress(Slot.Type.eyes).prefab);
			Assert.Single(Object.FindObjectsOfType<Dress>(), d => d.prefab == eye);
			Host.Drag(Host.Find<Exuviation>().gameObject, new Vector3(3, -1, 0));
			Assert.Same(((Skin)Scenes.Game.Dresses["skinDefault"]).skin, Duck.Instance().skin);
			Assert.Equal(-1, PlayerPrefs.GetInt("mask"));
			Runtime.Step();
			Assert.DoesNotContain(Object.FindObjectsOfType<Dress>(), d => d.prefab == zebra);
			Duck.Instance().DressUp(Scenes.Game.Dresses["glasses"], true);
			Runtime.Quit();
			Play.NoExceptions();
		}

		static void Restored()
		{
			Play.Start();
			Assert.True(Duck.Instance().IsDressed(Scenes.Game.Dresses["hat"]));
			Assert.True(Duck.Instance().IsDressed(Scenes.Game.Dresses["glasses"]));
			Assert.Same(Scenes.Game.Dresses["glasses"], Duck.Instance().GetDress(Slot.Type.glasses).prefab);
			Play.NoExceptions();
		}

		[Fact]
		public void AFlaskMutatesTheDuckUntilAReset() { Fresh.Twice(Mutate, MutatedAtStart); }

		static void Mutate()
		{
			Play.Start();
			Play.Record();
			Object.Instantiate(Scenes.Game.Flask, Play.Mouth, Quaternion.identity).canEat = true;
			Runtime.Run(0.5f);
			Assert.Equal(0, Play.Count(Type.mutationApplied));
			Runtime.Run(1);
			Assert.Equal(1, PlayerPrefs.GetInt("ChickenFeet") + PlayerPrefs.GetInt("DuckToDog"));
			Assert.Contains(Type.mutationApplied, Play.Actions);
			// A second flask gives the other; a third, with both on the duck, gives nothing.
			for (int i = 0; i < 2; i++)
			{
				Object.Instantiate(Scenes.Game.Flask, Play.Mouth, Quaternion.identity).canEat = true;
				Runtime.Run(2);
			}
			Assert.Equal(1, PlayerPrefs.GetInt("ChickenFeet"));
			Assert.Equal(1, PlayerPrefs.GetInt("DuckToDog"));
			Assert.Same(Scenes.Game.Dresses["chickenFoot1"], Duck.Instance().GetDress(Slot.Type.foot1).prefab);
			Runtime.Quit();
			Play.NoExceptions();
		}

		static void MutatedAtStart()
		{
			Play.Start();
			Play.Record();
			Assert.Same(Scenes.Game.Dresses["chickenFoot1"], Duck.Instance().GetDress(Slot.Type.foot1).prefab);
			Assert.Same(((Skin)Scenes.Game.Dresses["skinZebra"]).skin, Duck.Instance().skin);
			// The fire flask: the fire egg mutation with its parts.
			GameObject spit = GameController.Instance().spitAnim;
			BoomController boom = Host.Find<BoomController>();
			System.Collections.Generic.List<DuckAnimState> burst = boom.states.ToList();
			Object.Instantiate(Scenes.Game.FireFlask, Play.Mouth, Quaternion.identity).canEat = true;
			Runtime.Run(1.5f);
			Assert.Equal(1, PlayerPrefs.GetInt("FireEggMutation"));
			Assert.Equal("mutatedSpit", GameController.Instance().spitAnim.name);
			Assert.Equal(4, boom.states.Count);
			// The reset dialog takes every mutation off, back to the scene's own parts.
			Host.Click("btnReset");
			Host.Click("btnYes");
			Assert.Equal(1, Play.Count(Type.fullReset));
			Assert.Equal(0, PlayerPrefs.GetInt("ChickenFeet"));
			Assert.Equal(0, PlayerPrefs.GetInt("DuckToDog"));
			Assert.Same(Scenes.Game.Dresses["foot1"], Duck.Instance().GetDress(Slot.Type.foot1).prefab);
			Assert.Equal(burst, boom.states);
			Assert.Same(spit, GameController.Instance().spitAnim);
			Play.NoExceptions();
		}

		[Fact]
		public void ATapOnTheDuckShowsItsThought() { Fresh.Run(Touch); }

		static void Touch()
		{
			Play.Start();
			Play.Record();
			Host.Tap(Host.Find<Exuviation>().gameObject);
			Assert.Equal(1, Play.Count(Type.duckTouched));
			Assert.Equal(1, Play.Count(Type.showThink));
			Runtime.Run(5);
			Assert.Equal(1, Play.Count(Type.hideThink));
			Play.NoExceptions();
		}
	}
}
