// The host's part: builds the game's scenes in code, as the engine would load them, and plays them
// from text input. A line is a button label of the current screen, or "[N] [KeyCode ...]": those
// keys held for N frames (1 if no number). Ends at Quit or at the end of the input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Layer numbers for the bodies that Body makes. Run turns off touching between enemy bullets
	/// and enemy planes, player bullets and players, enemy planes among themselves, and layer 0 and
	/// players.
	/// </summary>
	const int EnemyBullets = 9, EnemyPlanes = 10, Players = 11, PlayerBullets = 12;

	/// <summary>
	/// Maps each button label of the screen built last to its action. Buttons swaps in a new map,
	/// so Run recognises only the current scene's labels, and none at all during a mission.
	/// </summary>
	static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	static GameObject musicPlayer, playerBullet, enemyPlane, mediumPlane, bigPlane;

	public static void Main() {
		Run(Console.In);
	}

	public static void Run(TextReader input) {
		// Reset comes first, so a second Run, as in the tests, starts with no objects, scenes,
		// layer rules or keys left from the last one. It does not touch the scripts' own static
		// fields.
		Engine.Reset();
		MakePrefabs();
		Physics.IgnoreLayerCollision(EnemyBullets, EnemyPlanes);
		Physics.IgnoreLayerCollision(PlayerBullets, Players);
		Physics.IgnoreLayerCollision(EnemyPlanes, EnemyPlanes);
		Physics.IgnoreLayerCollision(0, Players);
		Engine.AddScene("Start", BuildStart);
		Engine.AddScene("Mission 1", BuildMission);
		Engine.AddScene("Mission 2", BuildMission);
		Engine.AddScene("Level Summary", BuildSummary);
		// LoadScene only requests the scene. The Frame after it builds Start at its end, which
		// registers the menu buttons before the first input line is read.
		SceneManager.LoadScene(0);
		Engine.Frame();
		for (string line; !Engine.Quit && (line = input.ReadLine()) != null; ) {
			int frames = 1;
			// Keys are cleared for each line, so held keys never carry over and a button line runs
			// its frame with nothing held.
			Engine.Keys.Clear();
			// A line that is a button label, once trimmed, wins over key parsing. It still
			// advances one frame, and a scene requested by the click is built at the end of that
			// frame.
			if (buttons.TryGetValue(line.Trim(), out Action click)) {
				click();
			}
			else foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				// Words may come in any order, and a later number replaces an earlier one: "30
				// Space LeftArrow" holds both keys for 30 frames.
				if (int.TryParse(word, out int count)) frames = count;
				else if (Enum.TryParse(word, out KeyCode key)) Engine.Keys.Add(key);
				else Console.WriteLine("Unknown input: " + word);
			}
			for (int i = 0; i < frames && !Engine.Quit; i++) Engine.Frame();
		}
	}

	static void MakePrefabs() {
		musicPlayer = Engine.Prefab("Music Player");
		musicPlayer.AddComponent<AudioSource>();
		MusicPlayer music = musicPlayer.AddComponent<MusicPlayer>();
		music.startClip = new AudioClip { name = "Start Music" };
		music.gameClip = new AudioClip { name = "Game Music" };
		music.endClip = new AudioClip { name = "End Music" };

		playerBullet = Body(Engine.Prefab("Player Bullet"), "Bullet", PlayerBullets, 0.5f);
		playerBullet.AddComponent<FriendlyFire>();
		playerBullet.AddComponent<Rigidbody>();
		GameObject enemyBullet = Body(Engine.Prefab("Enemy Bullet"), "Bullet", EnemyBullets, 0.5f);
		enemyBullet.AddComponent<EnemyFire>();

		// Health and score per kind are 2 and 35, 4 and 70, and 8 and 150. Only the medium and big
		// planes get a Rigidbody, whose velocity the engine adds to their position each frame.
		enemyPlane = Plane("Enemy Plane", enemyBullet, 2, 35);
		mediumPlane = Plane("Medium Plane", enemyBullet, 4, 70);
		mediumPlane.AddComponent<Rigidbody>();
		bigPlane = Plane("Big Plane", enemyBullet, 8, 150);
		bigPlane.AddComponent<Rigidbody>();
	}

	static GameObject Plane(string name, GameObject bullet, float health, int points) {
		GameObject plane = Body(Engine.Prefab(name), "EnemyPlane", EnemyPlanes, 3);
		testshotdown script = plane.AddComponent<testshotdown>();
		script.enemyBullet = bullet;
		script.health = health;
		script.points = points;
		return plane;
	}

	static GameObject Body(GameObject go, string tag, int layer, float radius) {
		go.tag = tag;
		go.layer = layer;
		go.AddComponent<Collider>().radius = radius;
		return go;
	}

	/// <summary>
	/// x, y and z are world coordinates, since they are set while the object has no parent. So the
	/// slots made at z 20 under a formation at z 20 sit level with it, not 20 ahead, as the
	/// Position test checks.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent?.transform;
		return go;
	}

	/// <summary>
	/// A repeated label keeps its last action. An empty list clears the map and prints no Buttons
	/// line.
	/// </summary>
	static void Buttons(params (string label, Action click)[] list) {
		buttons = new Dictionary<string, Action>();
		foreach ((string label, Action click) in list) buttons[label] = click;
		if (list.Length > 0) Console.WriteLine("Buttons: " + string.Join(" | ", buttons.Keys));
	}

	static void BuildStart() {
		LevelManager levelManager = Make("Level Manager").AddComponent<LevelManager>();
		GameObject.Instantiate(musicPlayer, new Vector3(), Quaternion.identity);
		Buttons(("1 Player", () => levelManager.LoadGame(false)), ("2 Players", () => levelManager.LoadGame(true)), ("Quit", levelManager.QuitRequest));
	}

	// Mission 1 and 2. The view is 80 wide and 100 deep; the Camera Dolley carries it forward.
	static void BuildMission() {
		Make("Level Manager").AddComponent<LevelManager>();
		GameObject dolley = Make("Camera Dolley");
		dolley.AddComponent<CameraDolley>();
		// The camera is raised 50 above the dolley with a 90 degree field. The view's depth is 2 ×
		// 50 × tan 45° = 100, and its width 100 × 0.8 = 80.
		GameObject camera = Make("Main Camera", dolley, 0, 50, 0);
		camera.tag = "MainCamera";
		Camera lens = camera.AddComponent<Camera>();
		lens.fieldOfView = 90;
		lens.aspect = 0.8f;
		GameObject shredder = Make("Shredder", dolley);
		shredder.AddComponent<Shredder>();
		// Radius 70 reaches past the view's corners, which are about 64 from the centre (40
		// across, 50 deep). So anything on screen still overlaps the Shredder, and its exit
		// message comes only after it is out of sight.
		shredder.AddComponent<Collider>().radius = 70;

		GameObject formation = Make("Enemy Formation", dolley, 0, 0, 20);
		EnemySpawner spawner = formation.AddComponent<EnemySpawner>();
		spawner.enemyPlane = enemyPlane;
		spawner.waves = 2;
		for (int i = -2; i <= 2; i++) Make("Position", formation, 8 * i, 0, 20).AddComponent<Position>();

		GameObject bottom = Make("Bottom Spawn", dolley, 0, 0, -50);
		BottomSpawn bottomSpawn = bottom.AddComponent<BottomSpawn>();
		bottomSpawn.planes = new[] { mediumPlane, bigPlane };
		for (int i = 0; i < 7; i++) bottomSpawn.columns[i] = Make("Column " + (i + 1), bottom, 10 * i - 30, 0, -50).transform;

		GameObject player = Body(Make("Player 1", null, 0, 0, -30), "Player1", Players, 2);
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.projectile = playerBullet;
		controller.gunoffset = 1.5f;
		BuildPlayerGUI();
		// A mission has no labels, so every input line there is read as frames and keys.
		Buttons();
	}

	static void BuildPlayerGUI() {
		GameObject gui = Make("Player GUI");
		gui.AddComponent<ScoreKeeper>();
		foreach (string player in new[] { "1", "2" }) {
			GameObject box = Make("P" + player + " Score", gui);
			box.tag = "Player" + player;
			box.AddComponent<Text>();
			box.AddComponent<ScoreDisplay>();
		}
		GameObject clock = Make("Timer", gui);
		clock.AddComponent<Text>();
		clock.AddComponent<timer>();
	}

	static void BuildSummary() {
		Make("Level Manager").AddComponent<LevelManager>();
		BuildPlayerGUI();
		GameObject board = Make("Summary");
		Summary summary = board.AddComponent<Summary>();
		summary.percentkill = Make("Percent", board).AddComponent<Text>();
		summary.bonusPoints = Make("Bonus", board).AddComponent<Text>();
		Buttons(("Continue", summary.LoadNextMission));
	}
}
