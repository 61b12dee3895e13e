/*
 * Boots the game from its first scene and checks the timed hand-over from splash to spinner to
 * game scene. It also checks that a game load restores the saved foods, the partial combination,
 * the balance and the main theme. Each test fails on any runtime exception.
 */
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void SplashAndSpinnerLeadToTheGameScene() { Fresh.Run(Start); }

		static void Start()
		{
			bool loaded = false;
			// The listener is registered before Boot so that the scene2Loaded action is caught.
			Game.GameAction.AddListener(Game.GameAction.Type.scene2Loaded, p => loaded = true);
			Host.Boot();
			// At 5.9 seconds the splash is still up. By 6.1 seconds the spinner scene has replaced
			// it and scene2Loaded has fired.
			Runtime.Run(5.9f);
			Assert.NotNull(Host.Find<Start0Scene>());
			Assert.False(loaded);
			Runtime.Run(0.2f);
			Assert.Null(Host.Find<Start0Scene>());
			Assert.NotNull(Host.Find<StartScene>());
			Assert.True(loaded);
			// The game scene appears between 7.9 and 8.3 seconds.
			Runtime.Run(1.8f);
			Assert.Null(Host.Find<GameController>());
			Runtime.Run(0.4f);
			Assert.Null(Host.Find<StartScene>());
			Assert.NotNull(Host.Find<GameController>());
			Assert.Empty(Runtime.Exceptions);
		}

		[Fact]
		public void GameLoadRestoresUnlockedFoodsAndThePartialCombination() { Fresh.Run(Load); }

		static void Load()
		{
			// With flyLock and dragon saved, five foods are available, and the saved collection
			// indices 0 and 2 fill the first two ingredient slots.
			PlayerPrefs.SetInt("stepsTutor", 5);
			PlayerPrefs.SetInt("flyLock", 1);
			PlayerPrefs.SetInt("dragon", 1);
			PlayerPrefs.SetInt("colect", 2);
			PlayerPrefs.SetInt("colectionNum1", 0);
			PlayerPrefs.SetInt("colectionNum2", 2);
			CMoney.SetMoney(40);
			Host.StartToGame();
			Assert.Equal(5, GameController.Instance().avaliableFoods);
			SpriteRenderer[] ingredients = CurrentCombination.Instance().ingredients;
			Assert.Same(Scenes.Game.Foods[0].icon, ingredients[0].sprite);
			Assert.Same(Scenes.Game.Foods[2].icon, ingredients[1].sprite);
			Assert.Equal(2, PlayerPrefs.GetInt("colect"));
			Assert.Equal("40", UI.Instance().money.text);
			Assert.Contains(AudioPlayerClips(), c => c == GameController.Instance().mainTheme);
			Assert.Empty(Runtime.Exceptions);
		}

		/// <summary>
		/// Clips of the AudioPlayer's sources that are playing at the moment of the call.
		/// </summary>
		static AudioClip[] AudioPlayerClips()
		{
			return AudioPlayer.Instance().GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip).ToArray();
		}
	}
}
