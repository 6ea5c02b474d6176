// Tests: the game played through the example's levels and commands.
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests {
	/// <summary>
	/// Load points Console output here, so tests can search everything printed, such as song names
	/// and spawn messages.
	/// </summary>
	StringWriter log = new StringWriter();

	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>
	/// Engine, Input and the singleton are static and outlive each test. Load therefore
	/// re-registers the levels, zeroes the three axes a previous test may have set, and runs two
	/// frames so the level is built and started.
	/// </summary>
	void Load(string level, int playthrough = 1) {
		System.Console.SetOut(log);
		Player.Register();
		foreach(string axis in new[] { "Horizontal", "Vertical", "SpawnPlayers" })
			Input.SetAxis(axis, 0);
		// The playthrough is set before loading so the new level's scripts read it when they
		// start. The singleton is kept by DontDestroyOnLoad, so it survives the load.
		Singleton<PlaythroughManager>.Instance.playThroughNumber = playthrough;
		Application.LoadLevel(level);
		Player.Command("wait 0.04");
	}

	[Fact]
	public void StartLoadsGameWithOneHeroAndEnemy() {
		Load("menu");
		Player.Command("start");
		// LoadLevel only marks a level, which the next Engine.Frame builds. This extra frame lets
		// a load requested during the command's own frame take place.
		Engine.Frame();
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Single(Engine.Live, o => o.tag == "hero");
		Hero hero = Find<Hero>();
		Assert.InRange(hero.heroAttackKey, 'a', 'z');
		Assert.Equal(hero.heroAttackKey.ToString(), hero.attackKey.text);
		Assert.Same(hero.transform, hero.attackKey.transform.parent);
		Enemy enemy = Find<Enemy>();
		Assert.InRange(enemy.enemyHealth, 275, 548);
		Assert.Equal("HP: " + enemy.enemyHealth, enemy.enemyHealthDisplay.text);
		Assert.Equal("", Find<UIManager>().currentHeroCountDisplay.text + Find<UIManager>().playThroughCountDisplay.text);
	}

	[Fact]
	public void AchievementsShowAndClose() {
		Load("menu");
		Animator panel = Find<MainMenu>().achievementPanel;
		Player.Command("achievements");
		Assert.True(panel.enabled);
		Assert.False(panel.GetBool("isHidden"));
		Player.Command("close");
		Assert.True(panel.GetBool("isHidden"));
	}

	[Theory]
	[InlineData(4, "NormalSong")]
	[InlineData(5, "NewGamePlusSong")]
	public void MusicFollowsPlaythrough(int playthrough, string song) {
		Load("game", playthrough);
		Assert.Contains(song, log.ToString());
	}

	[Fact]
	public void KeyFiresHealsAndBulletHurtsEnemy() {
		Load("game");
		Hero hero = Find<Hero>();
		Enemy enemy = Find<Enemy>();
		// The key command runs exactly one frame, the only frame in which GetKeyUp reports this
		// key.
		Player.Command("key " + hero.heroAttackKey);
		Assert.Equal(101f, hero.heroHealth);
		Bullet bullet = Find<Bullet>();
		// The overlap distance on x is (1 + 0.2) / 2 = 0.6, so at -0.7 the bullet is not yet
		// touching. It must move in during the two waited frames to hit.
		bullet.transform.position = enemy.transform.position + new Vector3(-0.7f, 0, 0);
		int health = enemy.enemyHealth;
		Player.Command("wait 0.04");
		Assert.InRange(bullet.bulletDamage, 10, 24);
		Assert.Equal(health - bullet.bulletDamage, enemy.enemyHealth);
		Assert.Equal("HP: " + enemy.enemyHealth, enemy.enemyHealthDisplay.text);
	}

	[Fact]
	public void AxesPushHeroUpToSpeedFive() {
		Load("game");
		Rigidbody2D body = Find<HeroControl>().rigidbody2D;
		Player.Command("axis Horizontal 1");
		Player.Command("axis Vertical -1");
		Player.Command("wait 1");
		// The ranges accept values just under 5, for a speed that approaches 5 over the 50 frames
		// of "wait 1".
		Assert.InRange(body.velocity.x, 4.99f, 5);
		Assert.InRange(body.velocity.y, -5, -4.99f);
	}

	[Fact]
	public void EnemyFiresLeftMovesAndTurnsOnWalls() {
		Load("game");
		Enemy enemy = Find<Enemy>();
		Vector3 start = enemy.transform.position;
		Player.Command("wait 0.2");
		Assert.Equal(-20f, Find<EnemyBullet>().rigidbody2D.velocity.x);
		Assert.NotEqual(start, enemy.transform.position);
		// Placing the enemy on a wall's position makes their colliders overlap in the next frame,
		// which reports the collision to the enemy.
		enemy.transform.position = GameObject.FindGameObjectWithTag("rightWall").transform.position;
		Engine.Frame();
		Assert.Equal((-1f, -1f), (enemy.horizontalInputDirection, enemy.verticalInputDirection));
		enemy.transform.position = GameObject.FindGameObjectWithTag("wall").transform.position;
		Engine.Frame();
		Assert.Equal((-1f, 1f), (enemy.horizontalInputDirection, enemy.verticalInputDirection));
	}

	[Fact]
	public void EnemyBulletHurtsHeroUntilItGoes() {
		Load("game");
		Hero hero = Find<Hero>();
		// At 0.7 the bullet starts outside the 0.6 overlap distance. At the -20 x-velocity checked
		// in the enemy test, one frame moves it 0.4, to 0.3, inside.
		Find<EnemyBullet>().transform.position = hero.transform.position + new Vector3(0.7f, 0, 0);
		Engine.Frame();
		Assert.Equal(95f, hero.heroHealth);
		Assert.Equal(0.95f, hero.healthBar.transform.localScale.x, 3);
		Assert.Equal(0.05f, hero.healthBar.material.color.b, 3);
		hero.TakeDamage(95);
		Engine.Frame();
		Assert.Null(Find<Hero>());
		Assert.Equal(0, Find<HeroManager>().currentHeroes);
	}

	[Fact]
	public void SpawnPlayersAddsHeroesUpToPlaythroughCap() {
		Load("game", 2);
		Player.Command("axis SpawnPlayers 1");
		// 5.1 seconds is 255 frames, just past the spawnCooldown of 5 set in Program.
		Player.Command("wait 5.1");
		Assert.Equal(2, Find<HeroManager>().currentHeroes);
		Player.Command("wait 5.1");
		Assert.Contains("No more heroes", log.ToString());
		// A second Load within one test rebuilds the level with playthrough 30, and the singleton
		// keeps the new value.
		Load("game", 30);
		Assert.Equal(26, Find<HeroManager>().maxHeros);
	}

	[Theory]
	[InlineData(1, "Well...that was pretty easy.", "New game + ?")]
	[InlineData(2, "A little more interesting..", "New game ++ ?")]
	[InlineData(3, "Now we're getting somewhere!", "New game +++ ?")]
	public void BeatingEnemyOpensWinScreen(int playthrough, string message, string button) {
		Load("game", playthrough);
		Enemy enemy = Find<Enemy>();
		// Hurting by the full current health leaves the enemy at zero, and the two waited frames
		// let the win screen load.
		enemy.Hurt(enemy.enemyHealth);
		Player.Command("wait 0.04");
		Assert.Equal("winScreen", Application.loadedLevelName);
		WinScreenManager win = Find<WinScreenManager>();
		Assert.Equal(message, win.winMessage.text);
		Assert.Equal(button, win.newGameButton.text);
	}

	[Fact]
	public void NewGamePlusKeepsRaisedPlaythroughAcrossLoad() {
		Load("winScreen");
		// Load used the default playthrough of 1, so "Playthrough: 2" shows that newgame raised it
		// and the kept singleton carried it into the game level.
		Player.Command("newgame");
		Assert.Equal("game", Application.loadedLevelName);
		UIManager ui = Find<UIManager>();
		Assert.Equal("Heroes: 1", ui.currentHeroCountDisplay.text);
		Assert.Equal("Playthrough: 2", ui.playThroughCountDisplay.text);
	}

	[Fact]
	public void CameraFollowsHeroWithOffset() {
		Load("game");
		Find<Hero>().transform.position = new Vector3(2, 3, 0);
		Engine.Frame();
		// The expected z of -10 is the FollowPlayer offset set in Program.
		Assert.Equal(new Vector3(2, 3, -10), Camera.main.transform.position);
	}

	[Fact]
	public void GetOrAddComponentAddsOnlyWhenMissing() {
		Transform t = new GameObject().transform;
		// The second call must return this same component, so nothing is added when one already
		// exists.
		Rigidbody2D added = t.GetOrAddComponent<Rigidbody2D>();
		Assert.Same(added, t.GetComponent<Rigidbody2D>());
		Assert.Same(added, t.GetOrAddComponent<Rigidbody2D>());
	}
}
