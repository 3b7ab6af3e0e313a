/*
 * Plays levels end to end through typed key and click commands and checks HUD text, positions,
 * PlayerData and the saved file. Play.Level starts a fresh game, unlocks levels and waits 2.1 s,
 * which is when the intro has given control back. Play.Win places the player at the golden spike
 * with a chosen coin count, so the win flow can be timed from there. Dead or replaced objects are
 * checked with Unity's overloaded ==, under which a destroyed object equals null.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests {
	[Fact]
	public void LevelSelectGreysLockedLevelsShowsStarsAndRefusesALockedLevel() {
		Game.Start();
		// Two collected coins show two stars, and the next button is grey. Clicking it plays the
		// denied sound and starts nothing. With no lives left, level 1 opens the out-of-lives menu
		// instead.
		Play.Levels.GetLevelData(1).CoinsCollected = 2;
		Game.Do("click Play");
		string screen = Game.Screen();
		Assert.Contains("UI/Levels/StartLevel button [level button]\nUI/Levels/StartLevel/Text \"1\"\nUI/Levels/StartLevel/Star1 [star]\nUI/Levels/StartLevel/Star2 [star]\nUI/Levels/StartLevel button grey", screen);
		Assert.Contains("sound: denied", Game.Do("click StartLevel 2"));
		Assert.Null(GameObject.Find("GameHUD"));
		PlayerData.m_nPlayerLives = 0;
		Game.Do("click StartLevel 1");
		Assert.NotNull(GameObject.Find("NoMoreLivesMenu"));
		Assert.Null(GameObject.Find("GameHUD"));
	}

	[Fact]
	public void LevelButtonRule() {
		Game.Start();
		Game.Do("click Play");
		LevelButton third = GameObject.FindGameObjectsWithTag("LevelButton")[2].GetComponent<LevelButton>();
		// With the third button set to level 25, 20 unlocked levels refuse it and 21 accept it and
		// close the level select.
		third.LevelNumber = 25;
		PlayerData.m_nLevelsUnlocked = 20;
		Assert.Contains("sound: denied", Game.Do("click StartLevel 3"));
		PlayerData.m_nLevelsUnlocked = 21;
		Assert.Contains("sound: accepted", Game.Do("click StartLevel 3"));
		Assert.Null(GameObject.Find("Levels"));
	}

	[Fact]
	public void StarsAtNoHalfAndAllCoins() {
		Game.Start();
		// Maps coins to stars for level 1's four coins: 0 coins give none, 2 give two, and all 4
		// give three.
		foreach((int coins, int stars) in new[] { (0, 0), (2, 2), (4, 3) }) {
			Play.Levels.GetLevelData(1).CoinsCollected = coins;
			Game.Do("click Play");
			Transform button = GameObject.FindGameObjectsWithTag("LevelButton")[0].transform;
			int shown = 0;
			for(int s = 1; s <= 3; ++s) shown += button.FindChild("Star" + s).gameObject.activeSelf ? 1 : 0;
			Assert.Equal(stars, shown);
			Game.Do("click Back");
		}
	}

	[Fact]
	public void IntroShowsEachLevelsTextBlocksInputThenStartsTheMusic() {
		foreach((int level, string text, string music) in new[] { (1, "Find the Golden Spike!", "menu music"), (2, "Run!", "runner music"), (3, "Reach the spike without a coin left behind!", "menu music") }) {
			Game.Start();
			PlayerData.m_nLevelsUnlocked = 3;
			// RightArrow is held through the first second of the intro, yet the player stays at x
			// 0 with input blocked. By 2.1 s the level's music has sounded, input is open and the
			// loading screen is gone.
			Game.Do("click Play", "click StartLevel " + level, "press RightArrow", "wait 1");
			Assert.Contains("UI/LoadingScreen/Text \"" + text + "\"", Game.Screen());
			Assert.True(Play.Player.blockInput);
			Assert.Equal(0, Play.Player.transform.position.x, 0);
			Assert.Contains("sound: " + music, Game.Do("wait 1.1"));
			Assert.False(Play.Player.blockInput);
			Assert.Null(GameObject.Find("LoadingScreen"));
		}
	}

	[Fact]
	public void ArrowsAndHoldControlsMoveAndTurnTheCameraFollowsSpaceJumpsZFires() {
		Play.Level(1);
		float camera = Camera.main.transform.position.x;
		Game.Do("press RightArrow", "wait 1", "release RightArrow");
		Assert.True(Play.Player.transform.position.x > 300 && Play.Player.transform.localScale.x > 0);
		Assert.True(Camera.main.transform.position.x > camera);
		// The Left and Fire names are accepted as well as LeftArrow and Z.
		Game.Do("press Left", "wait 0.3", "release Left");
		Assert.True(Play.Player.transform.localScale.x < 0);
		float y = Play.Player.transform.position.y;
		Assert.Contains("sound: jump", Game.Do("press Space", "wait 0.1", "release Space"));
		Assert.True(Play.Player.transform.position.y > y + 50);
		Game.Do("wait 1");
		// Six rounds of fire, each one waiting a 1/60 s frame, charging for 0.1 s and shooting on
		// release, spaced 0.25 s apart.
		for(int phase = 0; phase < 6; ++phase) {
			Assert.Contains("sound: charge up", Game.Do("wait 0.0167", "press Z", "wait 0.1"));
			Assert.Contains("sound: shoot", Game.Do("release Z", "wait 0.05"));
			Assert.Contains("Fireball(Clone)", Game.Screen());
			Game.Do("wait 0.25");
		}
		Assert.Contains("sound: charge up", Game.Do("press Fire", "wait 0.1"));
		Assert.Contains("sound: shoot", Game.Do("release Fire", "wait 0.05"));
	}

	[Fact]
	public void RunnerLevelRunsByItself() {
		Play.Level(2);
		Game.Do("wait 1");
		Assert.True(Play.Player.transform.position.x > 300);
		Assert.Null(GameObject.Find("LeftRight"));
		for(int phase = 0; phase < 6; ++phase) {
			Assert.Contains("sound: shoot", Game.Do("wait 0.0167", "press Z", "wait 0.1", "release Z", "wait 0.05"));
		}
	}

	[Fact]
	public void CoinsAreCountedOnceTheKeyIsTakenAndTheDoorOpensForIt() {
		Play.Level(1);
		// Running right for 2.8 s and firing must collect all four coins and the key. The door
		// sounds within a second and is removed about two seconds later, after which the player is
		// past x 2200.
		Game.Do("press RightArrow", "wait 2.8", "press Z", "wait 0.1", "release Z", "wait 1");
		Assert.Contains("UI/GameHUD/HUDContainer/CoinsText \"4/4\"", Game.Screen());
		Assert.Equal("Key", Play.Player.Keys[0].name);
		Assert.Contains("sound: door", Game.Do("wait 1"));
		Assert.NotNull(GameObject.Find("Door"));
		Game.Do("wait 2");
		Assert.Null(GameObject.Find("Door"));
		Assert.True(Play.Player.transform.position.x > 2200);
	}

	[Fact]
	public void DeathCostsALifeFlashesTheHudAndRespawnsAfterTheDelay() {
		Play.Level(1);
		Game.Do("press LeftArrow");
		// Polls every 0.05 s, at most 60 times (3 s), until a life is lost, so the test does not
		// depend on the exact moment of death.
		for(int i = 0; i < 60 && PlayerData.m_nPlayerLives == 10; ++i) Game.Do("wait 0.05");
		Game.Do("release LeftArrow");
		Assert.Contains("LivesText \"Lives:9\"", Game.Screen());
		Assert.True(GameObject.Find("DamageTaken").GetComponent<Image>().color.a > 0);
		Assert.Contains("TogglePlay button off", Game.Screen());
		Game.Do("wait 2");
		Assert.Equal(new Vector2(0, 50), (Vector2)Play.Player.transform.position);
		Assert.Contains("TogglePlay button [pause]", Game.Screen());
	}

	[Fact]
	public void DeathDelayRestartsARunnerOrShowsTheOutOfLivesMenu() {
		Play.Level(2);
		Player first = Play.Player;
		// Left alone, the runner dies within six seconds. The old Player is destroyed and a new
		// one starts near the beginning.
		Game.Do("wait 6");
		Assert.Equal(9, PlayerData.m_nPlayerLives);
		Assert.True(first == null);
		Assert.True(Play.Player.transform.position.x < 1000);

		Play.Level(1);
		PlayerData.m_nPlayerLives = 1;
		Game.Do("press LeftArrow", "wait 1", "release LeftArrow", "wait 2.1");
		Assert.Contains("UI/NoMoreLivesMenu/WaitText \"WAIT - 9:5", Game.Screen());
		Assert.True(Play.Player.transform.position.x < -100);
	}

	[Fact]
	public void WinUnlocksKeepsCoinsGivesTheGoodieSavesAndShowsTheScreenInTurn() {
		Play.Level(1, 1);
		// Winning level 1 with all four coins unlocks level 2, records the coins for the level and
		// in the saved total, and grants the goodie. The win title shows after 2 s and the goodie
		// text one second later.
		Assert.Contains("sound: win", Play.Win(4));
		Assert.Equal(2, PlayerData.m_nLevelsUnlocked);
		Assert.Equal(4, Play.Levels.GetLevelData(1).CoinsCollected);
		Assert.Equal(1, PlayerData.m_GoodiesUnlocked["Golden Coconut"]);
		Assert.Equal(4, PlayerData.m_nTotalPlayerCoins);
		Assert.Contains("TotalPlayerCoins\tint\t4", File.ReadAllText("PlayerPrefs.txt"));
		Game.Do("wait 2");
		Assert.Contains("UI/WinScreen/Title", Game.Screen());
		Assert.DoesNotContain("UI/WinScreen/GoodieText", Game.Screen());
		Game.Do("wait 1");
		Assert.Contains("UI/WinScreen/GoodieText \"Goodie Found!\"", Game.Screen());
		Game.Do("wait 1.5", "click ViewGoodie");
		Assert.Contains("UI/GoodieView/GoodieName \"Golden Coconut\"", Game.Screen());
		Game.Do("click Back", "click StartNextLevel", "wait 1");
		Assert.Contains("UI/LoadingScreen/Text \"Run!\"", Game.Screen());
	}

	[Fact]
	public void WinScreenButtonsReplayGoToTheMenusAndTheShop() {
		// Each row gives a level, a win-screen button and a UI path that must appear after
		// clicking it; the 4.5 s wait lets the win screen finish first.
		foreach((int level, string button, string shown) in new[] { (1, "RestartCurrentLevel", "GameHUD/HUDContainer"), (3, "MainMenu", "MainMenu/Play"), (1, "Shop", "StoreMenu/ShowHats"), (1, "Back", "Levels/StartLevel") }) {
			Play.Level(level);
			Play.Win(0);
			Game.Do("wait 4.5", "click " + button);
			Assert.True(Game.Screen().Contains("UI/" + shown), button + Game.Screen());
			Assert.DoesNotContain("UI/WinScreen", Game.Screen());
		}
	}

	[Fact]
	public void GoodieOnlyForAllCoinsInANormalLevelAndTheBestCountIsKept() {
		Play.Level(1);
		// A best of 3 coins is kept over a win with 2, and no goodie is given. The last level's
		// win screen offers MainMenu but not StartNextLevel.
		Play.Levels.GetLevelData(1).CoinsCollected = 3;
		Play.Win(2);
		Assert.False(Play.Player.goodieFound);
		Assert.Equal(0, PlayerData.m_GoodiesUnlocked["Golden Coconut"]);
		Assert.Equal(3, Play.Levels.GetLevelData(1).CoinsCollected);
		Assert.Equal(3, PlayerData.m_nLevelsUnlocked);

		Play.Level(3);
		Play.Win(1);
		Assert.Equal(0, PlayerData.m_GoodiesUnlocked["Golden Coconut"]);
		Game.Do("wait 3.5");
		Assert.Contains("UI/WinScreen/MainMenu", Game.Screen());
		Assert.DoesNotContain("UI/WinScreen/StartNextLevel", Game.Screen());
	}

	[Fact]
	public void PauseButtonAndEscapePauseInPlayAndEscapeElsewhereSavesAndQuits() {
		Play.Level(1);
		// The pause button sets timeScale to 0 and Escape resumes. From the main menu, Escape
		// quits and the lives are written to the saved file.
		Game.Do("click TogglePlay");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("UI/PauseMenu/TogglePlay", Game.Screen());
		Game.Do("press Escape", "release Escape", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("PauseMenu"));
		Game.Do("press Escape", "release Escape", "wait 0.1", "click MainMenu");
		Game.Do("press Escape", "release Escape", "wait 0.1");
		Assert.True(Engine.HasQuit);
		Assert.Contains("NumPlayerLives", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void EquippedHatIsWornWithItsEffects() {
		// Each hat is worn as a clone under HatMountpoint, and only its own effect shows: snow, a
		// dark cave wall matched by the camera's quad, or gravity scale 250.
		foreach(string hat in new[] { "Santa Hat", "Tiki Hat", "Space Helmet (Low Gravity)", "Jet Pack (Flying)" }) {
			Game.Start();
			PlayerData.m_szHatEquipped = hat;
			Game.Do("click Play", "click StartLevel 1", "wait 2.1");
			Assert.Equal(hat + "(Clone)", Play.Player.transform.FindChild("HatMountpoint").GetChild(0).name);
			Assert.Equal(hat == "Santa Hat", GameObject.Find("snow") != null);
			Color wall = GameObject.Find("CaveWall").renderer.material.color;
			Assert.Equal(hat == "Tiki Hat", wall.g < 0.2f && Camera.main.transform.FindChild("Quad").renderer.material.color == wall);
			Assert.Equal(hat == "Space Helmet (Low Gravity)", Play.Player.rigidbody2D.gravityScale == 250);
		}
		// The loop ends with the jet pack worn, so holding Space flies above y 150 with the stream
		// emitting, and releasing it stops the emission.
		string flying = Game.Do("press Space", "wait 0.5");
		Assert.Contains("sound: jet", flying);
		Assert.True(Play.Player.transform.position.y > 150);
		Assert.True(GameObject.Find("JetStream").particleSystem.enableEmission);
		Game.Do("release Space", "wait 0.1");
		Assert.False(GameObject.Find("JetStream").particleSystem.enableEmission);
	}
}

public class LevelLoadingTests {
	[Fact]
	public void TwoLevelPrefabsWithOneNumberKeepTheFirstAndNestedCoinsAreCounted() {
		// A second level numbered 1 is registered before loading. The load logs the duplicate but
		// keeps three levels and the first level 1, whose coins, nested ones included, still count
		// four.
		File.Delete("PlayerPrefs.txt");
		Scene.Build();
		GameObject duplicate = new GameObject("Duplicate");
		duplicate.AddComponent<Level>().m_nLevelNumber = 1;
		Resources.Register("Levels/Duplicate", duplicate);
		Assert.Contains("error: Duplicate level number found: 1", Game.Capture(() => { Engine.LoadScene(); Engine.Frame(); }));
		Assert.Equal(3, Play.Levels.GetNumLevels());
		Assert.Equal(4, Play.Levels.GetLevelData(1).CoinsInLevel);
	}
}
