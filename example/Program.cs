// The Unity player's part: builds the three levels as their scenes held them, runs frames and reads typed commands.
using UnityEngine;
using UnityEngine.UI;
using Console = System.Console;
using Object = UnityEngine.Object;

// Register has to fill Engine.levels before LoadLevel, because LoadLevel only records the name.
// The first Engine.Frame then builds the menu and runs Awake and Start on its behaviours, before
// the help text is printed.
Player.Register();
Application.LoadLevel("menu");
Engine.Frame();
Console.WriteLine(Player.help);
// Reads commands until ReadLine returns null at the end of input, so piped input ends the program.
for(string line; (line = Console.ReadLine()) != null;)
	Player.Command(line);

public static class Player {
	public const string help = "Commands: start, achievements, close, newgame, key K, axis NAME VALUE, wait S, show";

	public static void Register() {
		// Each entry rebuilds a level from scratch when Engine.Frame loads it. The menu's
		// achievement Animator starts disabled.
		Engine.levels["menu"] = () => {
			MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
			menu.startGame = Make("StartGame").AddComponent<Button>();
			menu.achievements = Make("Achievements").AddComponent<Button>();
			menu.achievementPanel = Make("AchievementPanel").AddComponent<Animator>();
			menu.achievementPanel.enabled = false;
		};
		Engine.levels["game"] = () => {
			// These two Text objects are shared: HeroManager and UIManager are both handed the
			// same instances below.
			Text heroCount = Make("HeroCount").AddComponent<Text>(), playthrough = Make("Playthrough").AddComponent<Text>();
			// Body leaves these inactive, so they take no part in frames. Object.Instantiate
			// copies an object with its children and makes the copy active.
			GameObject heroBullet = Body("HeroBullet", "Untagged", 0.2f), enemyBullet = Body("EnemyBullet", "Untagged", 0.2f);
			heroBullet.AddComponent<Bullet>();
			enemyBullet.AddComponent<EnemyBullet>();
			GameObject heroTemplate = Body("Hero", "hero", 1), enemyTemplate = Body("Enemy", "enemy", 1);
			HeroManager heroes = Make("HeroManager").AddComponent<HeroManager>();
			heroes.currentHeroCountDisplay = heroCount;
			heroes.playthroughCountDisplay = playthrough;
			heroes.spawnCooldown = 5;
			heroes.availableHeros = new[] { heroTemplate };
			heroTemplate.AddComponent<SpriteRenderer>();
			Hero hero = heroTemplate.AddComponent<Hero>();
			heroTemplate.AddComponent<HeroControl>();
			hero.heroManager = heroes;
			hero.idleSprite = new Sprite { name = "HeroIdle" };
			hero.attackSprite = new Sprite { name = "HeroAttack" };
			hero.bullets = new[] { heroBullet };
			// Child parents these under the template, so Instantiate copies them too and remaps
			// the Hero fields to the copy's own children.
			hero.attackKey = Child<TextMesh>(heroTemplate, "AttackKey");
			hero.healthBar = Child<SpriteRenderer>(heroTemplate, "HealthBar");
			UIManager ui = Make("UIManager").AddComponent<UIManager>();
			ui.heroMng = heroes;
			ui.currentHeroCountDisplay = heroCount;
			ui.playThroughCountDisplay = playthrough;
			Make("SoundManager").AddComponent<SoundManager>().songs = new[] { new AudioClip { name = "NormalSong" }, new AudioClip { name = "NewGamePlusSong" } };
			Enemy enemy = enemyTemplate.AddComponent<Enemy>();
			enemy.ren = enemyTemplate.AddComponent<SpriteRenderer>();
			enemy.enemySprites = new[] { new Sprite { name = "Enemy1" }, new Sprite { name = "Enemy2" } };
			enemy.bullets = new[] { enemyBullet };
			enemy.enemyHealthDisplay = Child<TextMesh>(enemyTemplate, "EnemyHealth");
			Make("EnemyManager", 5, 1).AddComponent<EnemyManager>().enemy = enemyTemplate;
			// The "MainCamera" tag is what Camera.main searches for.
			GameObject camera = Make("MainCamera", 0, 0, "MainCamera");
			camera.AddComponent<Camera>();
			camera.AddComponent<FollowPlayer>().offset = new Vector3(0, 0, -10);
			// For side -1 this places a Wall at y = -5 and a SideWall at x = -10; side 1 gives y =
			// 7 and x = 10. The 21-wide walls and 13-tall side walls meet at the corners. Both
			// side walls carry the tag "rightWall".
			foreach(int side in new[] { -1, 1 }){
				Make("Wall", 0, 1 + 6 * side, "wall").AddComponent<Collider2D>().size = new Vector2(21, 1);
				Make("SideWall", 10 * side, 1, "rightWall").AddComponent<Collider2D>().size = new Vector2(1, 13);
			}
		};
		Engine.levels["winScreen"] = () => {
			WinScreenManager win = Make("WinScreenManager").AddComponent<WinScreenManager>();
			win.winMessage = Make("WinMessage").AddComponent<Text>();
			win.newGameButton = Make("NewGameButton").AddComponent<Text>();
		};
	}

	/// <summary>
	/// Make sets the position while the transform still has no parent, so localPosition equals the
	/// given (x, y, 0).
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Body(string name, string tag, float size) {
		GameObject o = Make(name, 0, 0, tag);
		o.SetActive(false);
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<Collider2D>().size = new Vector2(size, size);
		return o;
	}

	/// <summary>
	/// The child is made at the origin and then parented, so its localPosition stays zero and it
	/// sits exactly on its parent.
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component {
		GameObject o = Make(name);
		o.transform.parent = parent.transform;
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Split drops empty entries, so a blank line selects "" and prints help. A known word whose
	/// when-guard fails (wrong argument count or unparsable number) also falls through to default.
	/// </summary>
	public static void Command(string line) {
		string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		float v = 0;
		switch(w.Length == 0 ? "" : w[0]){
			// If no live MainMenu exists, the ?. skips the call, but the frame at the end still
			// runs.
			case "start": Object.FindObjectOfType<MainMenu>()?.StartGame(); break;
			case "achievements": Object.FindObjectOfType<MainMenu>()?.ShowAchievements(); break;
			case "close": Object.FindObjectOfType<MainMenu>()?.CloseAchievements(); break;
			case "newgame": Object.FindObjectOfType<WinScreenManager>()?.NewGamePlus(); break;
			// The release lasts one frame: Engine.Frame clears Input.released at its end, so
			// GetKeyUp sees the key only during the frame run below.
			case "key" when w.Length == 2: Input.Release(w[1]); break;
			// An axis value stays set until changed, across every later frame.
			case "axis" when w.Length == 3 && float.TryParse(w[2], out v): Input.SetAxis(w[1], v); break;
			case "wait" when w.Length == 2 && float.TryParse(w[1], out v):
				// Each frame advances time by 0.02 s, so "wait 1" runs Round(50) = 50 frames and
				// "wait 0.04" runs 2. This case returns so no extra frame is added.
				for(int i = 0; i < System.Math.Round(v / 0.02f); i++)
					Engine.Frame();
				return;
			case "show":
				// Engine.Live holds only objects active in their hierarchy, so the inactive
				// templates are never listed.
				foreach(GameObject o in Engine.Live){
					Vector3 p = o.transform.position;
					// TextMesh text wins over UI Text. Null from both prints as nothing.
					string text = o.GetComponent<TextMesh>()?.text ?? o.GetComponent<Text>()?.text;
					Animator panel = o.GetComponent<Animator>();
					Console.WriteLine($"{o.name} ({p.x:0.##}, {p.y:0.##}) {text}{(panel == null ? "" : $"enabled: {panel.enabled}, isHidden: {panel.GetBool("isHidden")}")}");
				}
				return;
			default: Console.WriteLine(help); return;
		}
		// start, achievements, close, newgame, key and axis each get one frame here so their
		// effect takes place.
		Engine.Frame();
	}
}
