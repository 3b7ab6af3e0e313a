/*
 * Checks that PlayerData survives Game.Start(false), which restarts without deleting the saved
 * file, including lives refilled for the time away.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveTests {
	[Fact]
	public void SavedDataIsReadBackAfterARestart() {
		Play.Level(1, 1);
		PlayerData.m_nTotalPlayerCoins = 600;
		Play.Win(4);
		// 600 coins plus 4 won, minus 500 for the Santa hat, leave the 104 that are read back.
		Game.Do("wait 5", "click Shop", "click ShowHats", "click BuyButton 1", "click EquipButton", "quit");
		Game.Start(false);
		Assert.Equal(10, PlayerData.m_nPlayerLives);
		Assert.Equal(104, PlayerData.m_nTotalPlayerCoins);
		Assert.Equal(2, PlayerData.m_nLevelsUnlocked);
		Assert.Equal("Santa Hat", PlayerData.m_szHatEquipped);
		Assert.True(PlayerData.m_HatsUnlocked["Santa Hat"]);
		Assert.Equal(1, PlayerData.m_GoodiesUnlocked["Golden Coconut"]);
		Game.Do("click Play");
		string screen = Game.Screen();
		Assert.Contains("UI/Levels/StartLevel/Star3 [star]", screen);
		Assert.Contains("UI/Levels/StartLevel/Text \"2\"\n", screen);
		Assert.DoesNotContain("\"2\"\nUI/Levels/StartLevel/Star1", screen);
		Assert.Equal(1, screen.Split(" grey").Length - 1);
	}

	[Fact]
	public void TheShareOfferStaysHiddenAfterSharingAndOpenForAPlayerWhoNeverShared() {
		Game.Start();
		Game.Do("press Escape", "release Escape", "wait 0.1");
		Game.Start(false);
		Assert.Contains("UI/MainMenu/ShareOnFacebook", Game.Screen());
		Game.Do("click ShareOnFacebook", "quit");
		Game.Start(false);
		Assert.DoesNotContain("ShareOnFacebook", Game.Screen());
	}

	static void SaveAway(int lives, float timeLeft, int secondsAway) {
		Game.Start();
		PlayerPrefs.SetInt("NumPlayerLives", lives);
		PlayerPrefs.SetFloat("LastTimeLeft", timeLeft);
		// LastTime is saved as a tick count secondsAway seconds in the past, so the restart sees
		// that much time gone.
		PlayerPrefs.SetString("LastTime", (DateTime.Now.Ticks - secondsAway * TimeSpan.TicksPerSecond).ToString());
		PlayerPrefs.Save();
		Game.Start(false);
	}

	[Fact]
	public void LivesRefillInPlayAndForTheTimeAwayUpToFive() {
		Play.Level(1);
		PlayerData.m_nPlayerLives = 4;
		PlayerData.LifeTimeLeft = 1;
		Game.Do("wait 1.1");
		Assert.Equal(5, PlayerData.m_nPlayerLives);
		Game.Do("wait 1");
		Assert.Equal(5, PlayerData.m_nPlayerLives);

		// From 1 life with 100 s left, 700 s away gives 3 lives and 600 s left. 1300 s away from 2
		// lives stops at 5. 50 s away leaves 1 life and 100 - 50 = 50 s.
		SaveAway(1, 100, 700);
		Assert.Equal(3, PlayerData.m_nPlayerLives);
		Assert.Equal(600, PlayerData.LifeTimeLeft, 0);
		SaveAway(2, 100, 1300);
		Assert.Equal(5, PlayerData.m_nPlayerLives);
		SaveAway(1, 100, 50);
		Assert.Equal(1, PlayerData.m_nPlayerLives);
		Assert.Equal(50, PlayerData.LifeTimeLeft, 0);
	}
}
