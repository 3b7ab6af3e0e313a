/*
 * Builds the three level prefabs in code and registers each under "Levels/Level" plus its number
 * through Scene.Asset. Build makes each level root with Level, which lays the shared floor,
 * player, particle systems and cave wall, then places that level's pickups and hazards with the
 * small helpers. All positions are level-local, with the floor's top at y 0. Elements runs only
 * for level one, and it must run after Level because its scrolling background looks up the Player
 * child that Level made.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level prefabs: 1 normal (with a goodie and one of each level element), 2 runner, 3 challenge.
/// Level 1 is played by holding RightArrow: coins and the key on the way, an enemy to shoot, the
/// door, a rock to jump, the golden spike. Its other elements stand behind the start.
/// </summary>
public static class Levels {
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0) { return Scene.Make(name, parent, x, y); }

	public static void Build(GameObject fireball, GameObject explosion, GameObject goodie) {
		// The last argument is the level's length: 4000 gives a floor from x -600 to 3400, so the
		// golden spike at 2900 is the last thing on it.
		GameObject one = Level(1, "Coconut Island", fireball, 4000);
		one.GetComponent<Level>().LinkedGoodie = goodie;
		Coin(one, 300);
		Coin(one, 600);
		// Coins under CoinRow are placed relative to the row, so local x 0 and 150 become level x
		// 900 and 1050, both at y 50.
		GameObject row = Make("CoinRow", one, 900, 0);
		Coin(row, 0);
		Coin(row, 150);
		// The same key object is handed to Door below as its MatchingKey, so key and door are
		// paired by reference.
		GameObject key = Make("Key", one, 1250, 50);
		key.AddComponent<Key>();
		key.AddComponent<SpriteRenderer>();
		Scene.Box(key, 40, 40, true, "Key");
		Enemy(one, 1600, 1800);
		Door(one, key, 2100);
		// A 60 by 120 rock centred at y 60 stands from the floor at 0 up to 120.
		Block(one, "VerticalRock", 2500, 60, 60, 120);
		Spike(one, 2900);
		// Elements reads the Player child by name, so it has to follow Level.
		Elements(one, explosion);

		GameObject two = Level(2, "Runner Island", fireball, 6000);
		two.GetComponent<Level>().IsRunner = true;
		Coin(two, 600);
		Coin(two, 1200);
		// Unlike the golden spike that Spike makes, this is a plain Spike trigger tagged
		// DeathElement; 40 high at y 20, it spans 0 to 40 above the floor.
		GameObject hazard = Make("Spike", two, 2000, 20);
		hazard.AddComponent<Spike>();
		Scene.Box(hazard, 40, 40, true, "DeathElement");
		Spike(two, 3000);

		// At length 2000 the floor ends at x 1400, past the spike at 800.
		GameObject three = Level(3, "Challenge Island", fireball, 2000);
		three.GetComponent<Level>().IsChallengeLevel = true;
		three.GetComponent<Level>().ChallengeDescription = "Reach the spike without a coin left behind!";
		Coin(three, 400);
		Spike(three, 800);
	}

	/// <summary>
	/// The floor is centred at length / 2 - 600 so it always starts at x -600, behind the player's
	/// start at 0; for 6000 that is a centre of 2400 and an end at 5400. The root has no parent and
	/// is registered as an asset before its parts are added.
	/// </summary>
	static GameObject Level(int number, string island, GameObject fireball, float length) {
		GameObject level = Scene.Asset("Levels/Level" + number, Make("Level" + number, null));
		Level data = level.AddComponent<Level>();
		data.m_nLevelNumber = number;
		data.IslandDescription = island;
		Block(level, "LightBlock", length / 2 - 600, -50, length, 100);
		Player(level, fireball);
		Make("snow", level).AddComponent<ParticleSystem>();
		Make("ember", level).AddComponent<ParticleSystem>();
		GameObject caveWall = Make("CaveWall", level, 1400, 300);
		caveWall.transform.localScale = new Vector3(4096, 1024, 1);
		Scene.Textured(caveWall, 512, 512);
		caveWall.AddComponent<CaveWall>();
		return level;
	}

	/// <summary>
	/// The block's extent is held in its RectTransform sizeDelta; its collider is a solid 1 by 1
	/// box tagged Block.
	/// </summary>
	static void Block(GameObject level, string name, float x, float y, float w, float h) {
		GameObject block = Make(name, level, x, y);
		block.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
		Scene.Box(block, 1, 1, false, "Block");
	}

	static void Player(GameObject level, GameObject fireball) {
		// The player is scaled by 100, so its collider sizes and child offsets are in player
		// units: the 0.8 by 1 box is 80 by 100 in the level, the hat mount sits 60 above the
		// centre and the feet 50 below, at the body's bottom edge.
		GameObject go = Make("Player", level, 0, 50);
		go.layer = LayerMask.NameToLayer("Player");
		go.transform.localScale = new Vector3(100, 100, 1);
		Player p = go.AddComponent<Player>();
		p.MaxXSpeed = 500;
		p.XAcceleration = 3000;
		p.JumpForce = 1300;
		p.coinSound = new AudioClip("coin", 0.5f);
		p.jumpSound = new AudioClip("jump", 0.5f);
		p.deathSound = new AudioClip("death", 1);
		p.winSound = new AudioClip("win", 1);
		p.damageTaken = new AudioClip("damage", 0.5f);
		p.chargeUp = new AudioClip("charge up", 0.5f);
		p.fullyCharged = new AudioClip("fully charged", 1);
		p.shoot = new AudioClip("shoot", 0.5f);
		p.fireball = fireball;
		go.AddComponent<Rigidbody2D>().gravityScale = 400;
		Scene.Box(go, 0.8f, 1, false, "Player").sharedMaterial = new PhysicsMaterial2D();
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		Make("Particle System", go).AddComponent<ParticleSystem>();
		Make("HatMountpoint", go, 0, 0.6f);
		GameObject feet = Make("MovementCollider", go, 0, -0.5f);
		// Unity children do not inherit a layer, so the feet trigger is given the player's layer
		// by hand.
		feet.layer = go.layer;
		Scene.Box(feet, 0.6f, 0.1f, true);
		Make("PlayerPlatformTrigger", go, 0, -0.5f);
	}

	static void Coin(GameObject parent, float x) {
		GameObject coin = Make("Coin", parent, x, 50);
		coin.AddComponent<Coin>();
		coin.AddComponent<SpriteRenderer>();
		Scene.Box(coin, 40, 40, true, "Coin");
	}

	static void Spike(GameObject level, float x) {
		// Every level's golden spike is the same 40 by 80 trigger at y 60 with the same bob
		// settings; only x differs.
		GameObject spike = Make("GoldenSpike", level, x, 60);
		GoldenSpike bob = spike.AddComponent<GoldenSpike>();
		bob.Speed = 20;
		bob.PositionOffset = 10;
		Scene.Box(spike, 40, 80, true, "GoldenSpike");
	}

	static void Enemy(GameObject level, float from, float to) {
		GameObject enemy = Make("Enemy", level, from, 50);
		enemy.layer = LayerMask.NameToLayer("Enemy");
		Enemy script = enemy.AddComponent<Enemy>();
		// The waypoints are children of the level, not of the enemy, so they stay fixed while the
		// enemy moves; the enemy starts on the first one.
		script.waypoints = new[] { Make("EnemyWaypoint", level, from, 50), Make("EnemyWaypoint", level, to, 50) };
		script.EnemyDieSound = new AudioClip("enemy death", 1);
		Rigidbody2D body = enemy.AddComponent<Rigidbody2D>();
		// A kinematic body is not moved by gravity or forces, only by its own script.
		body.isKinematic = true;
		enemy.AddComponent<Animator>().Play("enemy_walk");
		enemy.AddComponent<SpriteRenderer>();
		// Damage comes from this 80 by 80 child trigger tagged DeathElement, not from the enemy
		// object itself.
		GameObject hurt = Make("Collider", enemy);
		hurt.AddComponent<EnemyCollider>();
		Scene.Box(hurt, 80, 80, true, "DeathElement");
	}

	static void Door(GameObject level, GameObject key, float x) {
		// The door's solid 40 by 200 box stands from y 0 to 200 and blocks the way, while the 160
		// by 200 trigger child reaches 60 past it on each side, so the player enters the trigger
		// before touching the door.
		GameObject door = Make("Door", level, x, 100);
		door.AddComponent<Door>().MatchingKey = key;
		door.AddComponent<AudioSource>().clip = new AudioClip("door", 1);
		Scene.Box(door, 40, 200, false);
		Make("DoorSystem", door).AddComponent<ParticleSystem>();
		GameObject trigger = Make("DoorCollider", door);
		trigger.AddComponent<DoorCollider>();
		Scene.Box(trigger, 160, 200, true);
	}

	/// <summary>The other level elements, behind the start where the walk to the golden spike never meets them.</summary>
	static void Elements(GameObject level, GameObject explosion) {
		// The retracting spike gets its four phase times in seconds and also carries a plain Spike
		// and the DeathElement tag.
		GameObject retracting = Make("RetractingSpike", level, -200, 20);
		RetractingSpike spike = retracting.AddComponent<RetractingSpike>();
		spike.RetractTime = 0.5f;
		spike.DormantRetractedTime = 1;
		spike.LungeTime = 0.25f;
		spike.DormantOutTime = 1;
		retracting.AddComponent<AudioSource>().clip = new AudioClip("spike lunge", 0.5f);
		retracting.AddComponent<Spike>();
		Scene.Box(retracting, 40, 40, true, "DeathElement");

		Block(level, "DarkBlock", -350, 200, 100, 40);
		// The falling spike hangs 300 above the dark block at the same x, and with gravityScale 0
		// gravity does not move it at the start.
		GameObject falling = Make("FallingSpike", level, -350, 500);
		falling.layer = LayerMask.NameToLayer("Spike");
		FallingSpike fall = falling.AddComponent<FallingSpike>();
		fall.FadeTime = 0.5f;
		fall.WaitTime = 1;
		fall.xplosion = explosion;
		falling.AddComponent<SpriteRenderer>();
		falling.AddComponent<Rigidbody2D>().gravityScale = 0;
		Scene.Box(falling, 30, 30, true, "DeathElement");

		// Each moving block starts on its first point; LoopingBlock has loop set, MovingBlock does
		// not.
		Moving(level, "LoopingBlock", true, new Vector2(-900, 600), new Vector2(-700, 600), new Vector2(-800, 700));
		Moving(level, "MovingBlock", false, new Vector2(-900, 300), new Vector2(-700, 300), new Vector2(-700, 400));

		GameObject vanishing = Make("VanishingPlatform", level, -1100, 300);
		VanishingPlatform fade = vanishing.AddComponent<VanishingPlatform>();
		fade.onTime = 1;
		fade.fadeTime = 0.5f;
		fade.offTime = 1;
		vanishing.AddComponent<MeshRenderer>();
		Scene.Box(vanishing, 100, 20, false, "Block");
		GameObject platform = Make("Platform", level, -1300, 300);
		platform.AddComponent<Platform>();
		Scene.Box(platform, 100, 20, false, "Block");

		GameObject backgroundBlock = Make("BackgroundBlock", level, 1000, 400);
		backgroundBlock.AddComponent<RectTransform>().sizeDelta = new Vector2(512, 256);
		backgroundBlock.AddComponent<Image>();
		backgroundBlock.AddComponent<BackgroundBlock>();
		Scene.Textured(Make("Background", backgroundBlock), 128, 128);
		Scene.Textured(Make("Floor", backgroundBlock), 64, 16).transform.localScale = new Vector3(1, 16, 1);
		Scene.Textured(Make("Ceiling", backgroundBlock), 64, 16).transform.localScale = new Vector3(1, 16, 1);
		GameObject scrolling = Make("ScrollingBackground", level, 0, 300);
		// FindChild finds only a direct child named Player; if Level had not made one, it would
		// give null and this line would throw.
		scrolling.AddComponent<ScrollingBackground>().player = level.transform.FindChild("Player").gameObject;
		foreach(string layer in new[] { "Foreground", "LowerForeground", "Background" }) {
			Scene.Textured(Make(layer, scrolling), 1024, 512).transform.localScale = new Vector3(2048, 512, 1);
		}
	}

	/// <summary>
	/// At least one point is needed, since points[0] gives the start position; every point, the
	/// first included, becomes its own waypoint object under the level, named after the block.
	/// </summary>
	static void Moving(GameObject level, string name, bool loop, params Vector2[] points) {
		GameObject block = Make(name, level, points[0].x, points[0].y);
		MovingBlock moving = block.AddComponent<MovingBlock>();
		moving.loop = loop;
		moving.speed = 100;
		moving.waypoints = new GameObject[points.Length];
		for(int i = 0; i < points.Length; ++i) moving.waypoints[i] = Make(name + "Waypoint", level, points[i].x, points[i].y);
		block.AddComponent<Rigidbody2D>().isKinematic = true;
		Scene.Box(block, 100, 20, false, "Block");
	}
}
