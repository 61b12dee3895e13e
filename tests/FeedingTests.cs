/*
 * Checks feeding: each food dragged to the mouth costs coins and fills the next of three
 * combination slots kept in PlayerPrefs ("colect" and "colectionNum1" to "colectionNum3"). A full
 * combination swaps the pump button for the new-dress button, and pressing that dresses the duck,
 * saves the triplet's key and clears the count. The rules test covers a vetoed drag, a drop below
 * the ground, refused poo and a fourth food.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;
using Type = Game.GameAction.Type;

namespace Tests
{
	public class FeedingTests
	{
		[Fact]
		public void ThreeFoodsDraggedToTheMouthFillTheCombination() { Fresh.Run(Feed); }

		static void Feed()
		{
			Play.Start(20);
			Play.Record();
			Play.Feed(0);
			// A heart shows for the eaten food and goes at its clip's end.
			Runtime.Run(0.1f);
			Assert.True(GameController.Instance().heartAnim.activeSelf);
			Runtime.Run(1);
			Assert.False(GameController.Instance().heartAnim.activeSelf);
			// Food 0 costs 1: 20 → 19.
			Assert.Equal(19, CMoney.GetMoney());
			Assert.Equal(1, PlayerPrefs.GetInt("colect"));
			Assert.Same(Scenes.Game.Foods[0].icon, CurrentCombination.Instance().ingredients[0].sprite);
			Play.Feed(1);
			Play.Feed(2);
			// Foods 1 and 2 cost 2 and 3: 19 − 5 = 14.
			Assert.Equal(14, CMoney.GetMoney());
			// Slots 1 to 3 hold the food indices in the order fed.
			Assert.Equal(new[] { 0, 1, 2 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("colectionNum" + i)));
			Assert.Equal(1, Play.Count(Type.combinationCollected));
			Assert.True(GameController.Instance().newDressButton.gameObject.activeSelf);
			Assert.False(GameController.Instance().tapButton.gameObject.activeSelf);
			// Once full, the eaten foods are gone and the pump button is hidden until the dress is
			// taken.
			Assert.Empty(Object.FindObjectsOfType<Food>());
			Play.NoExceptions();
		}

		[Fact]
		public void TheNewDressButtonDressesTheDuckAndOpensTheJournalRow() { Fresh.Run(NewDress); }

		static void NewDress()
		{
			Play.Start();
			Play.Record();
			Play.Feed(0);
			Play.Feed(1);
			Play.Feed(2);
			Host.Tap(GameController.Instance().newDressButton.gameObject);
			Assert.Contains(Scenes.Game.Dresses["fez"], Duck.Instance().NowDressed());
			// The triplet is saved under its "0.1.2" key, and "colect" goes back to 0.
			Assert.Equal(1, PlayerPrefs.GetInt("0.1.2"));
			Assert.Equal(1, Play.Count(Type.newDressOpened));
			Assert.Equal(1, Play.Count(Type.combinationCleared));
			Assert.Equal(0, PlayerPrefs.GetInt("colect"));
			Assert.True(GameController.Instance().tapButton.gameObject.activeSelf);
			Play.NoExceptions();
		}

		[Fact]
		public void FoodsPastTheRulesAreSpatRefusedOrDiscarded() { Fresh.Run(Rules); }

		static void Rules()
		{
			Play.Start(50);
			Play.Record();
			// A drag that dragFood vetoes makes no food and costs nothing.
			Game.GameAction.AllowenceChecker veto = (t, p) => false;
			Game.GameAction.AddChecker(Type.dragFood, veto);
			Play.Feed(0);
			Assert.Equal(50, CMoney.GetMoney());
			Assert.Equal(0, PlayerPrefs.GetInt("colect"));
			Game.GameAction.RemoveChecker(Type.dragFood, veto);
			// Released below the ground: discarded at no cost.
			Host.Drag(UI.Instance().foods[0].gameObject, new Vector3(1, Ground.level - 1, 0));
			Runtime.Step();
			Assert.Empty(Object.FindObjectsOfType<Food>());
			Assert.Equal(50, CMoney.GetMoney());
			// Poo is refused: announced, spat out, not part of the combination.
			Object.Instantiate(Scenes.Game.Poo, Play.Mouth, Quaternion.identity).canEat = true;
			Runtime.Run(1.5f);
			Assert.Equal(1, Play.Count(Type.pooEaten));
			Assert.Equal(0, PlayerPrefs.GetInt("colect"));
			Assert.True(GameController.Instance().spitAnim.activeSelf);
			Runtime.Run(1);
			Assert.False(GameController.Instance().spitAnim.activeSelf);
			// A fourth food is spat out and leaves the combination as it was.
			Play.Feed(0);
			Play.Feed(1);
			Play.Feed(2);
			Play.Feed(0);
			Runtime.Run(1);
			Assert.Equal(3, PlayerPrefs.GetInt("colect"));
			// The count stays 3, and slot 3 still holds food 2, not the fourth food's 0.
			Assert.Equal(2, PlayerPrefs.GetInt("colectionNum3"));
			Assert.True(GameController.Instance().spitAnim.activeSelf);
			Play.NoExceptions();
		}
	}
}
