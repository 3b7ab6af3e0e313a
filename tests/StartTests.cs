/*
 * Starts the game and checks that menu music plays and the menu shows starting lives and coins,
 * then opens the hat store and checks that four hat rows appear in a fixed order.
 */
using Xunit;

public class StartTests {
	[Fact]
	public void StartShowsTheMainMenuWithMusicAndTheStoreHoldsEachHatInPriceOrder() {
		string started = Game.Start() + Game.Do("wait 1");
		string screen = Game.Screen();
		Assert.Contains("sound: menu music", started);
		Assert.True(Game.Get<SoundManager>("SoundManager").Audio.isPlaying);
		Assert.Contains("UI/MainMenu/LivesText \" x 10\"", screen);
		Assert.Contains("UI/MainMenu/CoinsText \" x 0\"", screen);
		Game.Do("click Store", "click ShowHats");
		string store = Game.Screen();
		int santa = store.IndexOf("HatRow(Clone)/Text \"Santa Hat\""), tiki = store.IndexOf("\"Tiki Hat\""),
			helmet = store.IndexOf("\"Space Helmet (Low Gravity)\""), jet = store.IndexOf("\"Jet Pack (Flying)\"");
		// IndexOf gives -1 when text is missing, so santa >= 0 plus the chain proves that all four
		// names are present and in order; the screen text is shown on failure.
		Assert.True(santa >= 0 && santa < tiki && tiki < helmet && helmet < jet, store);
		// Splitting on the marker yields one more piece than there are matches, so four price
		// labels give five pieces.
		Assert.Equal(4, store.Split("HatRow(Clone)/Price").Length - 1);
	}
}
