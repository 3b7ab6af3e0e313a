/*
 * Drives each level element through a started game and checks it by sampling transforms, renderer
 * colours and printed output. Most tests begin with Play.Level(1), which resets saved data and
 * waits out the intro, then advance time with Engine.Frame or Game.Do waits. Watch collects one
 * value per frame, so a test can check extremes and counts instead of exact frames. Find looks
 * objects up by name in the running scene, so each named object must exist once the level has
 * loaded.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ElementTests {
	static Transform Find(string name) { return GameObject.Find(name).transform; }

	/// <summary>Samples a value once a frame for some seconds.</summary>
	static List<float> Watch(float seconds, System.Func<float> value) {
		List<float> seen = new List<float>();
		for(int i = 0; i < seconds * 60; ++i) {
			Engine.Frame();
			seen.Add(value());
		}
		return seen;
	}

	[Fact]
	public void EnemyPatrolsTurnsDiesToAFireballAndKillsThePlayer() {
		Play.Level(1);
		Transform enemy = Find("Enemy");
		// Multiplying by |scale| and by the sign of scale equals position.x * localScale.x. With
		// the enemy at positive x, the value is positive only while it faces right, so one list
		// shows both its turns and its travel.
		List<float> x = Watch(4, () => enemy.position.x * Mathf.Abs(enemy.localScale.x) * (enemy.localScale.x > 0 ? 1 : -1));
		// The first right-facing sample must lie at 1600–1603 and a later one beyond 1700, which
		// shows a turn followed by a walk.
		Assert.InRange(x[x.FindIndex(v => v > 0)], 1600, 1603);
		Assert.Contains(x, v => v > 0 && v > 1700);
		// Dropping the player 60 units left of the enemy must cost one of the ten lives that a
		// fresh start gives, within 0.1 s.
		Play.Player.transform.position = new Vector3(enemy.position.x - 60, 50, 0);
		Game.Do("wait 0.1");
		Assert.Equal(9, PlayerData.m_nPlayerLives);

		Play.Level(1);
		enemy = Find("Enemy");
		Play.Player.transform.position = new Vector3(1300, 50, 0);
		// A fresh level brings the enemy back. A fireball fired from x 1300 kills it: the object
		// named Collider is gone at once, the enemy is removed within a second, and lives stay at
		// ten.
		Assert.Contains("sound: enemy death", Game.Do("press Z", "wait 0.1", "release Z", "wait 0.5"));
		Assert.Null(GameObject.Find("Collider"));
		Assert.NotNull(GameObject.Find("Enemy"));
		Game.Do("wait 1");
		Assert.Null(GameObject.Find("Enemy"));
		Assert.Equal(10, PlayerData.m_nPlayerLives);
	}

	[Fact]
	public void FallingSpikeFallsExplodesOnABlockAndFadesBackInAtItsStart() {
		Play.Level(1);
		Transform spike = Find("FallingSpike");
		while(spike.position.y > 480) Engine.Frame();
		string fall = Game.Do("wait 0.5");
		Assert.Contains("sound: explosion", fall);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.Equal(500, spike.position.y, 0);
		float alpha = spike.GetComponent<SpriteRenderer>().color.a;
		Assert.InRange(alpha, 0.01f, 0.99f);
		Game.Do("wait 0.5");
		Assert.Equal(1, spike.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(500, spike.position.y, 0);
		Game.Do("wait 1");
		Assert.True(spike.position.y < 480);
	}

	[Fact]
	public void RetractingSpikeRetractsRestsLungesAndRestsWithOneSoundPerLunge() {
		Play.Level(1);
		Transform spike = Find("RetractingSpike");
		List<float> y = null;
		// Capture wraps the whole 330-frame watch so the lunge sounds can be counted; splitting on
		// the phrase gives one more piece than there are matches.
		string output = Game.Capture(() => y = Watch(5.5f, () => spike.position.y));
		Assert.Equal(2, output.Split("sound: spike lunge").Length - 1);
		int retracted = y.FindAll(v => v == -20).Count, extended = y.FindAll(v => v == 20).Count;
		// The limits cover two of each phase: two rests of 61–63 frames at -20 and at 20, with two
		// frames of slack on the extended count, and two passes of 43–47 frames in between.
		Assert.InRange(retracted, 2 * (60 + 1), 2 * (60 + 3));
		Assert.InRange(extended, 2 * (60 + 1) - 2, 2 * (60 + 3));
		Assert.InRange(y.FindAll(v => v > -20 && v < 20).Count, 2 * 43, 2 * 47);
	}

	[Fact]
	public void MovingBlocksLoopOrGoBackAndForthCarryingThePlayer() {
		Play.Level(1);
		Transform looping = Find("LoopingBlock"), block = Find("MovingBlock");
		List<Vector2> loop = new List<Vector2>(), back = new List<Vector2>();
		for(int i = 0; i < 5 * 60; ++i) {
			Engine.Frame();
			loop.Add(looping.position);
			back.Add(block.position);
		}
		Assert.Contains(loop, p => Mathf.Abs(p.y - 700) < 2);
		// Within 100 frames of first reaching y 700, the looping block must be seen below x -890
		// and below y 602.
		Assert.Contains(loop.GetRange(loop.FindIndex(p => Mathf.Abs(p.y - 700) < 2), 100), p => p.x < -890 && p.y < 602);
		Assert.Contains(back, p => Mathf.Abs(p.y - 400) < 2);
		Assert.True(back[back.Count - 1].y < 310 && back[back.Count - 1].x < -700 && back[back.Count - 1].x > back[back.Count - 10].x - 0.1f);
		// A player set above the block must, a second later, match the block's x and stand 60
		// above it, both rounded to whole units. The looping block is then checked the same way
		// for x.
		Play.Player.transform.position = new Vector3(block.position.x, 362, 0);
		Game.Do("wait 1");
		Assert.Equal(block.position.x, Play.Player.transform.position.x, 0);
		Assert.Equal(block.position.y + 60, Play.Player.transform.position.y, 0);
		Play.Player.transform.position = looping.position + new Vector3(0, 60, 0);
		Game.Do("wait 1");
		Assert.Equal(looping.position.x, Play.Player.transform.position.x, 0);
	}

	[Fact]
	public void VanishingPlatformFadesOutDropsThePlayerAndComesBack() {
		Play.Level(1);
		Transform platform = Find("VanishingPlatform");
		// Waits until the platform is fully opaque, so the player is placed on a solid platform
		// before it fades.
		Game.Do("wait 0.5");
		while(platform.renderer.material.color.a < 1) Engine.Frame();
		Play.Player.transform.position = new Vector3(-1100, 362, 0);
		Game.Do("wait 0.5");
		Assert.Equal(360, Play.Player.transform.position.y, 0);
		List<float> alpha = Watch(1.5f, () => platform.renderer.material.color.a);
		Assert.Contains(alpha, a => a > 0.2f && a < 0.8f);
		Assert.Equal(0, alpha[alpha.Count - 1]);
		Assert.False(platform.collider2D.enabled);
		Assert.True(Play.Player.transform.position.y < 200);
		Game.Do("wait 1.5");
		Assert.Equal(1, platform.renderer.material.color.a);
	}

	[Fact]
	public void OneWayPlatformLetsThePlayerJumpUpThroughAndLand() {
		Play.Level(1);
		Transform platform = Find("Platform");
		Play.Player.transform.position = new Vector3(-1300, 200, 0);
		// An upward speed of 1300 from below must turn the platform's collider off within 0.05 s,
		// so the player passes through. A second later the collider is back on, with the player
		// standing at y 360.
		Play.Player.rigidbody2D.velocity = new Vector2(0, 1300);
		Game.Do("wait 0.05");
		Assert.False(platform.collider2D.enabled);
		Game.Do("wait 1");
		Assert.True(platform.collider2D.enabled);
		Assert.Equal(360, Play.Player.transform.position.y, 0);
	}

	[Fact]
	public void GoldenSpikeBobsBetweenItsBounds() {
		Play.Level(1);
		Transform spike = Find("GoldenSpike");
		List<float> y = Watch(3, () => spike.position.y);
		Assert.InRange(y.Max(), 70, 70.5f);
		Assert.InRange(y.Min(), 49.5f, 50);
	}

	[Fact]
	public void ExplosionSoundsOnlyOnScreenAndRemovesItself() {
		Play.Level(1);
		GameObject explosion = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Prefabs/Explosion"));
		Assert.Contains("sound: explosion", Game.Do("wait 0.1"));
		Game.Do("wait 1");
		Assert.True(explosion == null);
		explosion = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Prefabs/Explosion"));
		explosion.transform.position = new Vector3(5000, 0, 0);
		Assert.DoesNotContain("sound: explosion", Game.Do("wait 0.1"));
	}

	[Fact]
	public void BackgroundsTileFromTheirTexturesAndScrollAgainstThePlayer() {
		Play.Level(1);
		Transform block = Find("BackgroundBlock");
		Assert.Equal(new Vector2(4, 2), block.FindChild("Background").renderer.material.GetTextureScale("_MainTex"));
		Assert.Equal(new Vector2(8, 1), block.FindChild("Floor").renderer.material.GetTextureScale("_MainTex"));
		Assert.Equal(123, block.FindChild("Ceiling").localPosition.y + 256, 0);
		Assert.Equal(Color.clear, block.GetComponent<Image>().color);
		Assert.Equal(new Vector2(8, 2), Find("CaveWall").renderer.material.GetTextureScale("_MainTex"));
		Transform scrolling = Find("ScrollingBackground");
		Assert.Equal(new Vector2(2, 0.99f), scrolling.FindChild("Foreground").renderer.material.GetTextureScale("_MainTex"));
		// After 1.5 s of running right, each layer's local x must keep a fixed ratio to the
		// foreground's, to two decimals: 0.875 for the background and 1.1875 for the lower
		// foreground. The group itself stays at the camera's x.
		Game.Do("press RightArrow", "wait 1.5");
		float fg = scrolling.FindChild("Foreground").localPosition.x, bg = scrolling.FindChild("Background").localPosition.x, lfg = scrolling.FindChild("LowerForeground").localPosition.x;
		Assert.True(fg < -100);
		Assert.Equal(0.7f / 0.8f, bg / fg, 2);
		Assert.Equal(0.95f / 0.8f, lfg / fg, 2);
		Assert.Equal(Camera.main.transform.position.x, scrolling.position.x, 0);
	}

	[Fact]
	public void TipsCycleTheLogoPulsesAndTheJetStreamKeepsItsRotation() {
		Game.Start();
		Text tip = Game.Get<Text>("Tip");
		string[] tips = { "Some hats have special bonuses!", "Find all the coins on a level to get a Goodie!", "Please rate the game!", "Become the spike king!", "Have a spikerific day!" };
		// After 6.1 s the tip must be the next one in the array, and the modulo wraps the last
		// back to the first. Sample 200, about 3.3 s in, must be fully opaque between fades.
		int first = System.Array.IndexOf(tips, tip.text);
		List<float> alpha = Watch(6.1f, () => tip.color.a);
		Assert.Equal(tips[(first + 1) % tips.Length], tip.text);
		Assert.Contains(alpha, a => a > 0.2f && a < 0.8f);
		Assert.Equal(1, alpha[200]);
		Transform logo = Find("Logo");
		List<float> scale = Watch(3, () => logo.localScale.x);
		Assert.InRange(scale.Max(), 1.05f, 1.052f);
		Assert.InRange(scale.Min(), 0.948f, 0.95f);

		PlayerData.m_szHatEquipped = "Jet Pack (Flying)";
		PlayerData.m_nLevelsUnlocked = 1;
		Game.Do("click Play", "click StartLevel 1", "wait 0.1");
		Transform stream = Find("JetStream");
		// Sets a half turn about z. Pressing left for 0.1 s must leave the jet stream at identity,
		// so the player's turn does not carry over to it.
		stream.rotation = new Quaternion(0, 0, 1, 0);
		Game.Do("press LeftArrow", "wait 0.1");
		Assert.Equal(Quaternion.identity, stream.rotation);
	}
}
