/*
 * Checks the menus and store by clicking through a freshly started game and reading the printed
 * screen, the console output and the PlayerData fields. Game.Start deletes the saved file, so
 * coins start at 0 and lives at 10 unless a test sets them. Market purchases pay only after
 * Market.PayForTest(true), and saved values are looked up in the file as tab-separated lines.
 */
using System.IO;
using Soomla;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void MainMenuShowsLivesCoinsTheRefillCountdownAndTheEarnButtonOnAboutHalfTheOpenings() {
		Game.Start();
		PlayerData.m_nPlayerLives = 3;
		PlayerData.m_nTotalPlayerCoins = 70;
		Game.Do("wait 1");
		Assert.Contains("UI/MainMenu/LivesText \" x 3     +1  9:59\"", Game.Screen());
		Assert.Contains("UI/MainMenu/CoinsText \" x 70\"", Game.Screen());
		int shown = 0;
		// Forty openings of the main menu. The 8–32 range allows for chance but fails if the earn
		// button never or always shows.
		for(int i = 0; i < 40; ++i) {
			Game.Do("click Store", "click Back");
			if(GameObject.Find("EarnCoins") != null) shown++;
		}
		Assert.InRange(shown, 8, 32);
	}

	[Fact]
	public void RewardedAdsGiveCoinsAndLives() {
		Game.Start();
		while(GameObject.Find("EarnCoins") == null) Game.Do("click Store", "click Back");
		// One ad pays 50 coins and removes the earn button. GetLives adds 5 to the 10 lives, and
		// the store's ad button adds 5 more.
		Assert.Contains("ad: rewardedVideoZone", Game.Do("click EarnCoins", "click GetLives"));
		Assert.Equal(50, PlayerData.m_nTotalPlayerCoins);
		Assert.Null(GameObject.Find("EarnCoins"));
		Assert.Equal(15, PlayerData.m_nPlayerLives);
		Game.Do("click Store", "click ShowLives", "click BuyLivesWithAd");
		Assert.Equal(20, PlayerData.m_nPlayerLives);

		Play.Level(1);
		PlayerData.m_nPlayerLives = 1;
		// Walking left for a second loses the last life, and after 2.1 s the out-of-lives menu is
		// up. Watching an ad there must give 5 lives, close the menu and respawn the player at (0,
		// 50).
		Game.Do("press LeftArrow", "wait 1", "release LeftArrow", "wait 2.1", "click WatchAd");
		Assert.Equal(5, PlayerData.m_nPlayerLives);
		Assert.Null(GameObject.Find("NoMoreLivesMenu"));
		Assert.Equal(new Vector2(0, 50), (Vector2)Play.Player.transform.position);
	}

	[Fact]
	public void RateOpensTheStorePage() {
		Game.Start();
		Assert.Contains("url: market://details?id=com.spikestrike2", Game.Do("click RateGame"));
	}

	[Fact]
	public void ShareLogsInPostsAndPaysOnlyTheFirstTime() {
		Game.Start();
		// Sharing logs in, pays 100 coins and hides the button. Calling ShareOnFacebook directly a
		// second time must not pay again.
		Assert.Contains("facebook: feed Play Spike Strike 2.0 FREE! https://play.google.com/store/apps/details?id=com.spikestrike2", Game.Do("click ShareOnFacebook"));
		Assert.True(Facebook.FB.IsLoggedIn);
		Assert.Equal(100, PlayerData.m_nTotalPlayerCoins);
		Assert.Null(GameObject.Find("ShareOnFacebook"));
		Game.Get<MainMenu>("MainMenu").ShareOnFacebook();
		Assert.Equal(100, PlayerData.m_nTotalPlayerCoins);
	}

	[Fact]
	public void StoreTabsCoinPacksHatsAndLives() {
		Game.Start();
		Game.Do("click Store", "click ShowLives");
		Assert.Null(GameObject.Find("CoinsList"));
		Assert.Contains("BuyLives20", Game.Screen());
		// With no coins the 20-lives buy is refused. The 3000-coin pack prints its market request
		// but pays only after PayForTest(true), and the coins are then saved at once. After that,
		// 20 lives cost 500 and the second hat 1000, leaving 1500.
		Assert.Contains("sound: reject", Game.Do("click BuyLives20"));
		Assert.Equal(10, PlayerData.m_nPlayerLives);
		Assert.Contains("market: coins3000 1.99", Game.Do("click ShowCoins", "click BuyCoins3000"));
		Assert.Equal(0, PlayerData.m_nTotalPlayerCoins);
		Market.PayForTest(true);
		Game.Do("click BuyCoins3000");
		Assert.Equal(3000, PlayerData.m_nTotalPlayerCoins);
		Assert.Contains("TotalPlayerCoins\tint\t3000", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Contains("sound: coin", Game.Do("click ShowLives", "click BuyLives20"));
		Assert.Equal(30, PlayerData.m_nPlayerLives);
		Assert.Equal(2500, PlayerData.m_nTotalPlayerCoins);
		Game.Do("click ShowHats", "click BuyButton 2");
		Assert.Equal(1500, PlayerData.m_nTotalPlayerCoins);
		Assert.True(PlayerData.m_HatsUnlocked["Tiki Hat"]);
		// EquipButton toggles: the first click equips and shows UNEQUIP, and the second sets the
		// equipped name to empty.
		Game.Do("click EquipButton");
		Assert.Equal("Tiki Hat", PlayerData.m_szHatEquipped);
		Assert.Contains("EquipButton/Text \"UNEQUIP\"", Game.Screen());
		Game.Do("click EquipButton");
		Assert.Equal("", PlayerData.m_szHatEquipped);
		Assert.Contains("EquipButton/Text \"EQUIP\"", Game.Screen());
	}

	[Fact]
	public void HatBoughtWithExactlyItsPriceButNotOneCoinShort() {
		Game.Start();
		Game.Do("click Store", "click ShowHats");
		PlayerData.m_nTotalPlayerCoins = 499;
		// 499 coins for the 500-coin hat are refused; exactly 500 buys it and leaves 0.
		Assert.Contains("sound: reject", Game.Do("click BuyButton 1"));
		Assert.False(PlayerData.m_HatsUnlocked["Santa Hat"]);
		PlayerData.m_nTotalPlayerCoins = 500;
		Game.Do("click BuyButton 1");
		Assert.Equal(0, PlayerData.m_nTotalPlayerCoins);
		Assert.True(PlayerData.m_HatsUnlocked["Santa Hat"]);
		Assert.Contains("EquipButton/Text \"EQUIP\"", Game.Screen());
	}

	[Fact]
	public void EquippingAHatResetsTheOtherRowsToEquip() {
		Game.Start();
		PlayerData.m_nTotalPlayerCoins = 1500;
		// 1500 coins cover both hats, at 500 and 1000. After equipping one and then the other, the
		// earlier row must read EQUIP again and come before the only UNEQUIP.
		Game.Do("click Store", "click ShowHats", "click BuyButton 1", "click BuyButton 1", "click EquipButton 1", "click EquipButton 2");
		Assert.Equal("Tiki Hat", PlayerData.m_szHatEquipped);
		string screen = Game.Screen();
		Assert.Contains("EquipButton/Text \"EQUIP\"", screen);
		Assert.True(screen.IndexOf("\"EQUIP\"") < screen.IndexOf("\"UNEQUIP\""), screen);
	}

	[Fact]
	public void AmountsTheStoreDoesNotHandleChangeNothing() {
		Game.Start();
		PlayerData.m_nTotalPlayerCoins = 600;
		StoreMenu store = GameObject.Find("UI").transform.FindChild("StoreMenu").GetComponent<StoreMenu>();
		// Amounts the store has no offer for, 5 lives or 2000 coins, change nothing and print
		// nothing, even with payment turned on.
		store.BuyLives(5);
		Assert.Equal(600, PlayerData.m_nTotalPlayerCoins);
		Assert.Equal(10, PlayerData.m_nPlayerLives);
		Market.PayForTest(true);
		Assert.Equal("", Game.Capture(() => store.BuyCoins(2000)));
		Assert.Equal(600, PlayerData.m_nTotalPlayerCoins);
	}

	[Fact]
	public void MarketPurchaseAddsEachPacksCoinsAndNothingForAnUnknownId() {
		Game.Start();
		MainEntry entry = Game.Get<MainEntry>("MainEntry");
		// Pack payments add up: 1000, then 3000 more for 4000, then 10000 more for 14000. An
		// unknown pack id adds nothing, yet the save file deleted just before is written again.
		foreach((Soomla.Store.VirtualCurrencyPack pack, int coins) in new[] { (Store.THOUSAND_COINS, 1000), (Store.THREE_THOUSAND_COINS, 4000), (Store.TEN_THOUSAND_COINS, 14000) }) {
			entry.onMarketPurchase(pack, "", null);
			Assert.Equal(coins, PlayerData.m_nTotalPlayerCoins);
		}
		File.Delete("PlayerPrefs.txt");
		entry.onMarketPurchase(new Soomla.Store.VirtualCurrencyPack("Other", "", "500Coins", 500, "Coin", null), "", null);
		Assert.Equal(14000, PlayerData.m_nTotalPlayerCoins);
		Assert.True(File.Exists("PlayerPrefs.txt"));
	}

	[Fact]
	public void GoodiesShowUnlockedImagesAndATileOpensItsGoodie() {
		Game.Start();
		Game.Do("click Goodies", "click ViewGoodie");
		Assert.Contains("UI/GoodieView/GoodieName \"???\"", Game.Screen());
		Game.Do("click Back", "click Back");
		PlayerData.AddGoodie("Golden Coconut");
		Game.Do("click Goodies", "wait 0.1");
		Assert.Contains("UI/Goodies/GoodieContainer/ViewGoodie(Clone) button [golden coconut]", Game.Screen());
		Game.Do("click ViewGoodie");
		string screen = Game.Screen();
		Assert.Contains("UI/GoodieView/GoodieName \"Golden Coconut\"", screen);
		Assert.Contains("UI/GoodieView/GoodieImage [golden coconut]", screen);
		Assert.Contains("UI/GoodieView/GoodieDescription \"A coconut of pure gold, found on the first island.\"", screen);
	}

	[Fact]
	public void SoundToggleStopsMusicAndEffectsAndStartsTheMusicAgain() {
		Game.Start();
		Game.Do("click SoundToggle");
		Assert.False(Game.Get<SoundManager>("SoundManager").Audio.isPlaying);
		Assert.Contains("UI/SoundToggle button [sound off]", Game.Screen());
		// With sound off, starting a level and running its intro must print no sound lines.
		// Turning sound back on in the main menu restarts the menu music.
		string silent = Game.Do("click Play", "click StartLevel 1", "wait 2.5");
		Assert.DoesNotContain("sound:", silent);
		Game.Do("click TogglePlay", "click MainMenu");
		Assert.Contains("sound: menu music", Game.Do("click SoundToggle"));
		Assert.True(Game.Get<SoundManager>("SoundManager").Audio.isPlaying);
	}
}
