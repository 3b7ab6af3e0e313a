/*
 * Builds the scene graph and every asset the scripts look up, then hands level building to
 * Levels.Build. Build starts from Engine.Reset, makes the camera and manager objects, creates
 * every UI panel inactive under an inactive UI root, registers the shared prefabs through Asset,
 * and wires each menu's buttons with Press, Nav and Hold while filling the scripts' fields. Names
 * made here matter as much as fields: Navigate finds LevelManager by name and Host finds controls
 * by object name, so renaming an object changes how it is reached.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene and the assets, built in code as the engine would load them: only what the scripts
/// look up by name or field. Art is blank placeholders: named sprites and sized blank textures.
/// </summary>
public static class Scene {
	/// <summary>
	/// The coin clip is one object shared by the main menu, store, win screen and MainEntry; reject
	/// goes only to the store.
	/// </summary>
	static AudioClip coin = new AudioClip("coin", 0.5f), reject = new AudioClip("reject", 0.5f);

	/// <summary>
	/// With worldPositionStays false, x and y are then set relative to the parent; an object
	/// without a parent gets them as its world position.
	/// </summary>
	internal static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Panels start inactive, and Host's Walk stops at an inactive object, so nothing under a panel
	/// can be clicked or printed until it is turned on.
	/// </summary>
	static GameObject Panel(string name, GameObject parent) {
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	static Text Label(GameObject parent, string name, string text) {
		Text t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture(GameObject parent, string name, string sprite) {
		Image image = Make(name, parent).AddComponent<Image>();
		image.sprite = new Sprite(sprite);
		return image;
	}

	/// <summary>
	/// The picture uses the button sprite, and the Button is wired to call method on target, with
	/// argument when one is given.
	/// </summary>
	static GameObject Press(GameObject parent, string name, Object target, string method, object argument = null) {
		GameObject go = Picture(parent, name, "button").gameObject;
		go.AddComponent<Button>().Wire(target, method, argument);
		return go;
	}

	/// <summary>
	/// The Button calls Go on the Navigate added to the same object; Go stops the level first, then
	/// turns off, then turns on, so an object listed in both ends up active.
	/// </summary>
	static GameObject Nav(GameObject parent, string name, GameObject[] off, GameObject[] on, bool stopLevel = false) {
		GameObject go = Picture(parent, name, "button").gameObject;
		Navigate nav = go.AddComponent<Navigate>();
		nav.off = off;
		nav.on = on;
		nav.stopLevel = stopLevel;
		go.AddComponent<Button>().Wire(nav, "Go");
		return go;
	}

	/// <summary>
	/// Hold controls get no Button, so Host's click never finds them; only press and release reach
	/// them. The sprite is the name in lower case, Left giving left.
	/// </summary>
	static void Hold(GameObject parent, string name, GameHUD hud, string down, string up) {
		HoldControl hold = Picture(parent, name, name.ToLower()).gameObject.AddComponent<HoldControl>();
		hold.target = hud;
		hold.down = down;
		hold.up = up;
	}

	/// <summary>
	/// The tag is set only when one is given. The collider is returned so callers can change it
	/// further, as the player's physics material is.
	/// </summary>
	internal static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, string tag = null) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		if(tag != null) go.tag = tag;
		return box;
	}

	/// <summary>
	/// Each call makes a new blank texture of the given size for the renderer's material.
	/// </summary>
	internal static MeshRenderer Textured(GameObject go, int w, int h) {
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.material.mainTexture = new Texture(w, h);
		return r;
	}

	/// <summary>
	/// Returns go so Make can be wrapped inline; Resources.Load with the same path finds it later,
	/// as Hats does for the jet pack.
	/// </summary>
	internal static GameObject Asset(string path, GameObject go) {
		Resources.Register(path, go);
		return go;
	}

	public static void Build() {
		// Reset comes first so a second Build starts empty instead of adding to the first.
		Engine.Reset();

		GameObject camera = Make("Main Camera");
		// The MainCamera tag is what Unity's Camera.main looks for.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Make("Quad", camera).AddComponent<MeshRenderer>();

		GameObject soundManager = Make("SoundManager");
		SoundManager sound = soundManager.AddComponent<SoundManager>();
		sound.Audio = soundManager.AddComponent<AudioSource>();
		sound.Audio.loop = true;
		sound.jukeboxMusic = new[] { new AudioClip("menu music", 90) };
		sound.runnerMusic = new[] { new AudioClip("runner music", 90) };

		// The name LevelManager is what Navigate searches for when a button stops the level.
		GameObject levelManager = Make("LevelManager");
		LevelManager levels = levelManager.AddComponent<LevelManager>();
		GameObject levelContainer = Make("LevelContainer");
		GameObject completeBackground = Make("CompleteBackground");
		completeBackground.AddComponent<MeshRenderer>();
		MainEntry entry = Make("MainEntry").AddComponent<MainEntry>();

		// The UI root is itself a panel and starts inactive, like every menu under it.
		GameObject ui = Panel("UI", null);
		GameObject mainMenu = Panel("MainMenu", ui);
		GameObject soundToggle = Panel("SoundToggle", ui);
		GameObject levelsMenu = Panel("Levels", ui);
		GameObject storeMenu = Panel("StoreMenu", ui);
		GameObject goodies = Panel("Goodies", ui);
		GameObject goodieView = Panel("GoodieView", ui);
		GameObject gameHUD = Panel("GameHUD", ui);
		GameObject pauseMenu = Panel("PauseMenu", ui);
		GameObject winScreen = Panel("WinScreen", ui);
		GameObject noMoreLives = Panel("NoMoreLivesMenu", ui);
		GameObject loadingScreen = Panel("LoadingScreen", ui);
		// The main menu and sound toggle are shown together by several Nav buttons.
		GameObject[] menu = { mainMenu, soundToggle };

		// Prefabs that fields refer to.
		GameObject explosion = Asset("Prefabs/Explosion", Make("Explosion"));
		explosion.AddComponent<SpriteRenderer>();
		explosion.AddComponent<Animator>().Play("explosion");
		explosion.AddComponent<Explosion>().explosion = new AudioClip("explosion", 1);
		GameObject fireball = Asset("Prefabs/Fireball", Make("Fireball"));
		fireball.layer = LayerMask.NameToLayer("Fireball");
		fireball.AddComponent<SpriteRenderer>();
		fireball.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(fireball, 0.3f, 0.3f, true);
		Fireball shot = fireball.AddComponent<Fireball>();
		shot.speed = 8;
		// The fireball refers to the explosion prefab, so the explosion is made first.
		shot.explosion = explosion;
		GameObject goodie = Asset("Prefabs/Goodie", Make("Goodie"));
		Goodie found = goodie.AddComponent<Goodie>();
		found.m_szName = "Golden Coconut";
		found.m_szDescription = "A coconut of pure gold, found on the first island.";
		found.m_Image = new Sprite("golden coconut");
		GameObject defaultGoodie = Asset("Prefabs/DefaultGoodie", Make("DefaultGoodie"));
		Goodie locked = defaultGoodie.AddComponent<Goodie>();
		locked.m_szName = "???";
		locked.m_szDescription = "Collect all the coins on a level to find out.";
		locked.m_Image = new Sprite("locked goodie");
		GameObject goodieTile = Asset("Prefabs/GoodieTile", Make("ViewGoodie"));
		goodieTile.AddComponent<Image>().sprite = new Sprite("locked goodie");
		// The tile's Button calls ViewGoodie on the GoodieButton added in the same expression.
		goodieTile.AddComponent<Button>().Wire(goodieTile.AddComponent<GoodieButton>(), "ViewGoodie");

		// Main menu.
		MainMenu main = mainMenu.AddComponent<MainMenu>();
		Picture(mainMenu, "Logo", "logo 2.0").gameObject.AddComponent<TwoPointO>();
		Label(mainMenu, "Tip", "").gameObject.AddComponent<Tips>();
		main.LivesText = Label(mainMenu, "LivesText", "").gameObject;
		main.CoinsText = Label(mainMenu, "CoinsText", "").gameObject;
		main.coinClip = coin;
		Nav(mainMenu, "Play", new[] { mainMenu }, new[] { levelsMenu });
		Nav(mainMenu, "Store", new[] { mainMenu }, new[] { storeMenu });
		Nav(mainMenu, "Goodies", new[] { mainMenu }, new[] { goodies });
		// The menu script keeps EarnButton and ShareForCoins; the other presses are only wired.
		main.EarnButton = Press(mainMenu, "EarnCoins", main, "EarnCoins");
		Press(mainMenu, "GetLives", main, "GetLives");
		Press(mainMenu, "RateGame", main, "RateGame");
		main.ShareForCoins = Press(mainMenu, "ShareOnFacebook", main, "ShareOnFacebook");
		// Save and quit goes to MainEntry, not to the menu script.
		Press(mainMenu, "SaveAndQuit", entry, "SaveAndQuit");

		SoundToggle toggle = soundToggle.AddComponent<SoundToggle>();
		toggle.SoundOn = new Sprite("sound on");
		toggle.SoundOff = new Sprite("sound off");
		toggle.SoundManager = soundManager;
		// The toggle starts on the sound-on sprite.
		soundToggle.AddComponent<Image>().sprite = toggle.SoundOn;
		soundToggle.AddComponent<Button>().Wire(toggle, "ToggleSound");

		// Level select.
		LevelsMenu levelsScript = levelsMenu.AddComponent<LevelsMenu>();
		levelsScript.levelManager = levelManager;
		levelsScript.NoLivesMenu = noMoreLives;
		// All three level buttons are named StartLevel, so Host picks them by count: click
		// StartLevel 2 gives the second in hierarchy order, which is level 2, as each is added
		// after the one before.
		for(int i = 1; i <= 3; ++i) {
			GameObject b = Picture(levelsMenu, "StartLevel", "level button").gameObject;
			b.tag = "LevelButton";
			LevelButton lb = b.AddComponent<LevelButton>();
			lb.LevelNumber = i;
			lb.denied = new AudioClip("denied", 0.5f);
			lb.accepted = new AudioClip("accepted", 0.5f);
			b.AddComponent<Button>().Wire(lb, "StartLevel");
			Label(b, "Text", i.ToString());
			for(int s = 1; s <= 3; ++s) Picture(b, "Star" + s, "star");
		}
		Nav(levelsMenu, "Back", new[] { levelsMenu }, new[] { mainMenu });

		// Store.
		StoreMenu store = storeMenu.AddComponent<StoreMenu>();
		store.CoinSound = coin;
		store.RejectSound = reject;
		store.CoinsText = Label(storeMenu, "CoinsText", "").gameObject;
		store.CoinsTab = Press(storeMenu, "ShowCoins", store, "ShowCoins");
		store.HatsTab = Press(storeMenu, "ShowHats", store, "ShowHats");
		store.LivesTab = Press(storeMenu, "ShowLives", store, "ShowLives");
		store.CoinsList = Make("CoinsList", storeMenu);
		// Each coin pack passes its amount as the argument: BuyCoins3000 calls BuyCoins with 3000.
		foreach(int n in new[] { 1000, 3000, 10000 }) Press(store.CoinsList, "BuyCoins" + n, store, "BuyCoins", n);
		store.HatsList = Make("HatsList", storeMenu);
		store.HatsPanel = Make("HatsPanel", store.HatsList);
		store.LivesList = Make("LivesList", storeMenu);
		Press(store.LivesList, "BuyLives20", store, "BuyLives", 20);
		Press(store.LivesList, "BuyLivesWithAd", store, "BuyLivesWithAd");
		// Leaving the store shows both the main menu and the sound toggle, while the level select
		// and goodies backs show the main menu alone.
		Nav(storeMenu, "Back", new[] { storeMenu }, menu);

		// The hat row is an asset at UI/HatRow, not part of the UI tree.
		GameObject hatRow = Asset("UI/HatRow", Make("HatRow"));
		HatRow row = hatRow.AddComponent<HatRow>();
		Label(hatRow, "Text", "");
		Picture(hatRow, "HatImage", "");
		Label(hatRow, "Price", "");
		Press(hatRow, "BuyButton", row, "BuyHat");
		Label(Press(hatRow, "EquipButton", row, "ToggleEquip"), "Text", "EQUIP");

		// Goodies.
		GoodieMenu gallery = goodies.AddComponent<GoodieMenu>();
		gallery.GoodieView = goodieView;
		gallery.GoodieTemplate = goodieTile;
		gallery.DefaultGoodie = defaultGoodie;
		gallery.GoodieContainer = Make("GoodieContainer", goodies);
		Nav(goodies, "Back", new[] { goodies }, new[] { mainMenu });
		Label(goodieView, "GoodieName", "");
		Picture(goodieView, "GoodieImage", "");
		Label(goodieView, "GoodieDescription", "");
		// Going back from a goodie only hides the view, leaving whatever panel is under it.
		Nav(goodieView, "Back", new[] { goodieView }, new GameObject[0]);

		// Play.
		GameHUD hud = gameHUD.AddComponent<GameHUD>();
		hud.m_fEndLevelTime = 2;
		hud.DamageTakenTime = 0.5f;
		hud.levelManager = levelManager;
		hud.WinScreen = winScreen;
		hud.NoMoreLivesMenu = noMoreLives;
		hud.HUDContainer = Make("HUDContainer", gameHUD);
		hud.LivesText = Label(hud.HUDContainer, "LivesText", "");
		hud.CoinsText = Label(hud.HUDContainer, "CoinsText", "");
		// The damage flash starts fully transparent.
		Picture(hud.HUDContainer, "DamageTaken", "damage flash").color = Color.clear;
		GameObject leftRight = Make("LeftRight", hud.HUDContainer);
		// Each hold control names a GameHUD method for press and another for release: press Fire
		// calls StartCharging, release Fire calls StopCharging.
		Hold(leftRight, "Left", hud, "StartMoveLeft", "StopMoveLeft");
		Hold(leftRight, "Right", hud, "StartMoveRight", "StopMoveRight");
		Hold(hud.HUDContainer, "Jump", hud, "Jump", "StopJetpack");
		Hold(hud.HUDContainer, "Fire", hud, "StartCharging", "StopCharging");
		GameObject pauseButton = Picture(hud.HUDContainer, "TogglePlay", "pause").gameObject;
		PauseButton pause = pauseButton.AddComponent<PauseButton>();
		pause.PauseSprite = new Sprite("pause");
		pause.PlaySprite = new Sprite("play");
		pauseButton.AddComponent<Button>().Wire(pause, "TogglePlay", pauseMenu);
		hud.pauseButton = pauseButton;

		// The pause menu has its own TogglePlay driving the same PauseButton with the same
		// argument; as GameHUD was made before PauseMenu, click TogglePlay finds the HUD's one
		// first while both are active and interactable.
		Press(pauseMenu, "TogglePlay", pause, "TogglePlay", pauseMenu);
		// Leaving play turns off every play panel and the level select, so wherever play ended
		// none of them stays shown.
		GameObject[] play = { gameHUD, pauseMenu, winScreen, noMoreLives, loadingScreen, levelsMenu };
		Nav(pauseMenu, "MainMenu", play, menu, true);

		LevelCompleteMenu complete = winScreen.AddComponent<LevelCompleteMenu>();
		complete.coinSound = coin;
		complete.defaultGoodie = new Sprite("locked goodie");
		complete.GoodieView = goodieView;
		complete.HUDContainer = hud.HUDContainer;
		complete.CompleteBackground = completeBackground;
		complete.title = Label(winScreen, "Title", "Level Complete!").gameObject;
		complete.coins = Picture(winScreen, "Coins", "coin").gameObject;
		Label(complete.coins, "CoinText", "");
		complete.goodieText = Label(winScreen, "GoodieText", "").gameObject;
		complete.goodieImage = Press(winScreen, "ViewGoodie", complete, "ViewGoodie");
		complete.IslandDesc = Label(winScreen, "IslandDesc", "").gameObject;
		complete.coinEffect = Make("CoinEffect", winScreen);
		complete.coinEffect.AddComponent<ParticleSystem>();
		complete.nextButton = Press(winScreen, "StartNextLevel", levels, "StartNextLevel");
		complete.replayButton = Press(winScreen, "RestartCurrentLevel", levels, "RestartCurrentLevel");
		// Every exit from the win screen also stops the level; Back goes to the level select with
		// the sound toggle.
		complete.mainMenuButton = Nav(winScreen, "MainMenu", play, menu, true);
		complete.shopButton = Nav(winScreen, "Shop", play, new[] { storeMenu }, true);
		complete.backButton = Nav(winScreen, "Back", play, new[] { levelsMenu, soundToggle }, true);

		NoMoreLivesMenu outOfLives = noMoreLives.AddComponent<NoMoreLivesMenu>();
		outOfLives.WaitText = Label(noMoreLives, "WaitText", "").gameObject;
		Press(noMoreLives, "WatchAd", outOfLives, "WatchAd");
		Nav(noMoreLives, "MainMenu", play, menu, true);

		loadingScreen.AddComponent<Image>().color = Color.black;
		LoadingScreen loading = loadingScreen.AddComponent<LoadingScreen>();
		loading.ZoomInLoadTime = 0.5f;
		loading.LoadTime = 1;
		loading.FadeOutTime = 0.5f;
		Label(loadingScreen, "Text", "");

		// LevelManager's references are set only once every panel they point to exists.
		levels.gameHUD = gameHUD;
		levels.loadingScreen = loadingScreen;
		levels.CompleteBackground = completeBackground;
		levels.access = new AudioClip("access", 1);
		levels.LevelContainer = levelContainer;

		entry.m_MainMenu = mainMenu;
		entry.m_SoundToggle = soundToggle;
		entry.levelManager = levelManager;
		entry.GameHUD = gameHUD;
		entry.PauseMenu = pauseMenu;
		entry.WinScreen = winScreen;
		entry.NomoreLivesMenu = noMoreLives;
		entry.UI = ui;
		entry.StoreMenu = storeMenu;
		entry.CoinSound = coin;

		Hats();
		Levels.Build(fireball, explosion, goodie);
	}

	static void Hats() {
		string[] names = { "Jet Pack (Flying)", "Santa Hat", "Space Helmet (Low Gravity)", "Tiki Hat" };
		// Names and prices pair by index, so Santa Hat costs 500 and Jet Pack (Flying) 5000; the
		// loop runs over names, so prices needs at least as many entries.
		int[] prices = { 5000, 500, 2000, 1000 };
		for(int i = 0; i < names.Length; ++i) {
			GameObject hat = Asset("Hats/" + names[i], Make(names[i]));
			Hat h = hat.AddComponent<Hat>();
			h.Name = names[i];
			h.Price = prices[i];
			// Each hat's sprite is its name in lower case.
			hat.AddComponent<SpriteRenderer>().sprite = new Sprite(names[i].ToLower());
		}
		// The jet pack is fetched back by the exact path the loop registered, so its name in the
		// array and here must match.
		GameObject jetPack = Resources.Load<GameObject>("Hats/Jet Pack (Flying)");
		AudioSource jet = jetPack.AddComponent<AudioSource>();
		jet.clip = new AudioClip("jet", 1);
		jet.loop = true;
		GameObject stream = Make("JetStream", jetPack, 0, -0.5f);
		// The jet stream starts with emission off.
		stream.AddComponent<ParticleSystem>().enableEmission = false;
		stream.AddComponent<JetStream>();
	}
}
