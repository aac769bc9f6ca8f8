/*
 * Drives the example game with xUnit: each test plays menu input through Program.Run, then steps
 * the engine stub itself with Frames, asserting on scenes, positions, scores and the console lines
 * captured in log. CaptureConsole points Console at a fresh StringWriter, so log and Count see
 * only what was written since the last capture. Engine.Reset, which Run calls, leaves other
 * classes' static fields alone, so ScoreKeeper and EnemyBehavior values carry from one test to the
 * next unless a test or the game sets them. At 60 frames a second, 60 frames are one second of
 * Time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	static StringWriter log;

	static void CaptureConsole() {
		log = new StringWriter();
		System.Console.SetOut(log);
	}

	// Plays the example with these input lines; the engine stays as the input leaves it.
	static string Play(string input) {
		CaptureConsole();
		Program.Run(new StringReader(input));
		return log.ToString();
	}

	/// <summary>
	/// Holds exactly these keys for count frames. Since GetKeyDown compares with the previous
	/// frame's keys, a key already held in the frame before does not read as newly pressed.
	/// </summary>
	static void Frames(int count, params KeyCode[] keys) {
		Engine.Keys.Clear();
		Engine.Keys.UnionWith(keys);
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	static string Scene => SceneManager.GetActiveScene().name;
	static GameObject Player => GameObject.Find("Player 1");

	// Takes the player's collider away, so that enemy fire cannot end a long test.
	static void Shield() {
		Object.Destroy(Player.GetComponent<Collider>());
	}

	/// <summary>
	/// Planes are children of the five slots under the spawner. An empty slot adds nothing, so the
	/// list shrinks as planes die.
	/// </summary>
	static List<testshotdown> FormationPlanes() {
		List<testshotdown> planes = new List<testshotdown>();
		foreach (Transform slot in Object.FindObjectOfType<EnemySpawner>().transform) {
			foreach (Transform plane in slot) planes.Add(plane.GetComponent<testshotdown>());
		}
		return planes;
	}

	static int Count(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

	[Fact]
	public void MenuStartsMissionOneWithCoopSetAndScoresReset_QuitEnds() {
		// This is set first so that the 0 asserted below shows the menu choice reset it.
		ScoreKeeper.P1score = 500;
		Play("2 Players\n1");
		Assert.Equal("Mission 1", Scene);
		Assert.True(ScoreKeeper.CoopPlay);
		Assert.Equal(0, ScoreKeeper.P1score);
		Play("1 Player");
		Assert.False(ScoreKeeper.CoopPlay);
		Play("Quit\n1 Player");
		Assert.True(Engine.Quit);
		Assert.Equal("Start", Scene);
	}

	[Fact]
	public void MusicPlayerIsOneAcrossScenes() {
		string output = Play("1 Player\n1");
		Assert.True(output.IndexOf("[Music Player] plays Start Music") < output.IndexOf("[Music Player] plays Game Music"));
		SceneManager.LoadScene(0);
		Frames(1);
		// The menu's own copy destroys itself; the kept one goes back to the start clip.
		Assert.Equal(2, Count("[Music Player] plays Start Music"));
		Assert.Equal("Start Music", Object.FindObjectOfType<AudioSource>().clip.name);
	}

	[Fact]
	public void FlightUpBeatsDownAndStaysInsideTheMovingView() {
		Play("1 Player\nUpArrow DownArrow");
		// Up and Down are held together for one frame, and z gains 40/60, a speed of 40 a second,
		// so Up wins.
		Assert.Equal(-30 + 40 / 60f, Player.transform.position.z, 3);
		Shield();
		Frames(60, KeyCode.LeftArrow);
		// 60 frames at 40 a second would reach −40, the left edge of the 80-wide view, but the
		// player stops 5 inside it at −35. 30 frames to the right then add 20.
		Assert.Equal(-35, Player.transform.position.x, 3);
		Frames(30, KeyCode.RightArrow);
		Assert.Equal(-15, Player.transform.position.x, 3);
		Transform dolley = GameObject.Find("Camera Dolley").transform;
		Frames(30, KeyCode.DownArrow);
		// Backward and forward the limit is also 5 inside the 100-deep view, 45 from the dolley
		// either way. 600 frames are enough to reach the front while the dolley moves.
		Assert.Equal(dolley.position.z - 45, Player.transform.position.z, 3);
		Frames(600, KeyCode.UpArrow);
		Assert.Equal(dolley.position.z + 45, Player.transform.position.z, 3);
	}

	[Fact]
	public void GunsFireTwoBulletsEveryFiringRateWhileSpaceIsHeld_FourWithQuadGun() {
		Play("1 Player\n1");
		// No formation in the line of fire.
		Object.FindObjectOfType<EnemySpawner>().waves = 0;
		FormationPlanes().ForEach(p => Object.Destroy(p.gameObject));
		Frames(20, KeyCode.Space);
		Frames(20);
		// Four bullets over these 40 frames are two volleys of two. With the quad gun, 2 more
		// frames of Space add one volley of four, making eight.
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Bullet").Length);
		Player.GetComponent<PlayerController>().quadGun = true;
		Frames(2, KeyCode.Space);
		Assert.Equal(8, GameObject.FindGameObjectsWithTag("Bullet").Length);
	}

	[Fact]
	public void PlayerBulletsShootAPlaneDown() {
		Play("1 Player\n1");
		testshotdown plane = FormationPlanes()[0];
		GameObject bullet = Player.GetComponent<PlayerController>().projectile;
		GameObject.Instantiate(bullet, plane.transform.position, Quaternion.identity);
		// Each player bullet costs 1 health: the plane of 2 is at 1 after the first bullet, and
		// the second destroys it for the Enemy Plane's 35 points.
		Frames(1);
		Assert.Equal(1, plane.health);
		GameObject.Instantiate(bullet, plane.transform.position, Quaternion.identity);
		Frames(3);
		Assert.True(plane == null);
		Assert.Equal(35, ScoreKeeper.P1score);
		Assert.Equal(1, ScoreKeeper.missionKills);
		Assert.Contains("[P1 Score] P1 Score: 35", log.ToString());
		// A keeper tagged Player2 credits player 2.
		GameObject.Find("Player GUI").tag = "Player2";
		FormationPlanes()[0].TakeAHit(2);
		Frames(1);
		Assert.Equal(35, ScoreKeeper.P2score);
		Assert.Equal(35, ScoreKeeper.P1score);
	}

	[Fact]
	public void FormationRefillsOneSlotEverySpawnDelayWhileWavesRemain() {
		Play("1 Player\n1");
		Shield();
		EnemySpawner spawner = Object.FindObjectOfType<EnemySpawner>();
		Assert.Equal(5, FormationPlanes().Count);
		float fireSpeed = EnemyBehavior.fireSpeed;
		FormationPlanes().ForEach(p => Object.Destroy(p.gameObject));
		// Clearing the formation uses one of the two waves and raises the static fireSpeed by 0.2.
		// One plane is back after 2 frames, two after 45 more, and all five after another 90.
		Frames(2);
		Assert.Equal(1, spawner.waves);
		Assert.Equal(fireSpeed + 0.2f, EnemyBehavior.fireSpeed, 4);
		Assert.Single(FormationPlanes());
		Frames(45);
		Assert.Equal(2, FormationPlanes().Count);
		Frames(90);
		Assert.Equal(5, FormationPlanes().Count);
		Assert.False(spawner.LevelComplete());

		spawner.waves = 0;
		FormationPlanes().ForEach(p => Object.Destroy(p.gameObject));
		Frames(40);
		Assert.Empty(FormationPlanes());
		Assert.True(spawner.LevelComplete());

		spawner.waves = -1;
		Frames(1);
		Assert.Contains("Error: Waves at negative value", log.ToString());
	}

	[Fact]
	public void BottomWavesSendOnePlaneAtEachTimeAndCanUseTheLastColumn() {
		Play("1 Player\n1");
		Shield();
		Transform[] columns = Object.FindObjectOfType<BottomSpawn>().columns;
		// Ten seconds of mission pass with no bottom plane. The seed then makes the next choice
		// repeatable: a Medium Plane in the seventh column, flying forward at 10 a second.
		Frames(600);
		Assert.All(columns, c => Assert.Equal(0, c.childCount));
		Random.InitState(6);
		Frames(1);
		Transform plane = columns[6].Cast<Transform>().Single();
		Assert.Equal("Medium Plane", plane.name);
		Assert.Equal(10, plane.GetComponent<Rigidbody>().velocity.z);
		// Each step advances to frame seconds × 60 + 1 of a count started at 601, for example 40 ×
		// 60 + 1 − 601 = 1800 frames. It then expects exactly one bottom plane, of the listed
		// kind, across all seven columns.
		int frame = 601;
		foreach ((int seconds, string kind) in new[] { (40, "Big Plane"), (55, "Medium Plane"), (75, "Medium Plane"), (90, "Big Plane") }) {
			Frames(seconds * 60 + 1 - frame);
			frame = seconds * 60 + 1;
			Assert.Equal(kind, columns.SelectMany(c => c.Cast<Transform>()).Single().name);
		}
	}

	[Fact]
	public void PlanesFireAfterASecondAndThenEveryOneAndAHalfToTwoSeconds() {
		Play("1 Player\n1");
		Shield();
		// Each enemy bullet logs its target when it starts.
		string shot = "Player 1 (UnityEngine.GameObject)";
		// No shots after 81 frames, one from each of the five planes by frame 147, and a second
		// from each by 249. One and a half to two seconds is 90 to 120 frames.
		Frames(81);
		Assert.Equal(0, Count(shot));
		Frames(66);
		Assert.Equal(5, Count(shot));
		Frames(102);
		Assert.Equal(10, Count(shot));
	}

	[Fact]
	public void EnemyBulletsFlyAtTheNearestPlayerOrBack_AndAHitDestroysBoth() {
		Play("1 Player\n1");
		GameObject prefab = FormationPlanes()[0].enemyBullet;
		// Player 2 at (30, 0, 10) is 10 from the bullets and Player 1 at (0, 0, −30) about 45, so
		// the aimed bullet moves 2 along x in one frame, 120 a second. The copy on layer 0 flies
		// straight back by 2 instead.
		GameObject second = new GameObject("Player 2") { tag = "Player2" };
		second.AddComponent<PlayerController>();
		second.transform.position = new Vector3(30, 0, 10);
		GameObject aimed = GameObject.Instantiate(prefab, new Vector3(20, 0, 10), Quaternion.identity);
		GameObject other = GameObject.Instantiate(prefab, new Vector3(20, 0, 10), Quaternion.identity);
		other.layer = 0;
		Frames(1);
		Assert.Equal(22, aimed.transform.position.x, 3);
		Assert.Equal(10, aimed.transform.position.z, 3);
		Assert.Equal(8, other.transform.position.z, 3);

		GameObject hit = GameObject.Instantiate(prefab, Player.transform.position, Quaternion.identity);
		Frames(1);
		Assert.True(Player == null);
		Assert.True(hit == null);
	}

	[Fact]
	public void DamageTakingEnemyLosesHealthToBulletsScoresAndFires() {
		Random.InitState(1);
		Play("1 Player\n1");
		GameObject prefab = FormationPlanes()[0].enemyBullet;
		// Below the formation, out of reach of its planes; each away from the last one's bullet.
		EnemyBehavior Enemy(float x) {
			GameObject go = new GameObject("Zero");
			go.transform.position = new Vector3(x, 0, -10);
			go.AddComponent<Collider>().radius = 3;
			EnemyBehavior enemy = go.AddComponent<EnemyBehavior>();
			enemy.enemyBullet = prefab;
			enemy.planeExplosion = new AudioClip { name = "Explosion" };
			enemy.enemyGunSound = new AudioClip { name = "Gunfire" };
			Frames(1);
			return enemy;
		}
		EnemyBehavior target = Enemy(-10);
		// Two enemy bullets on layer 0 at the Zero destroy it, and the 100 asserted is its score,
		// since the menu reset P1score.
		EnemyBehavior.fireSpeed = 0;
		for (int shot = 0; shot < 2; shot++) {
			GameObject.Instantiate(prefab, target.transform.position, Quaternion.identity).layer = 0;
			Frames(1);
		}
		Assert.True(target == null);
		Assert.Equal(100, ScoreKeeper.P1score);
		Assert.Contains("[sound] Explosion", log.ToString());

		Enemy(10);
		EnemyBehavior.fireSpeed = 120;
		Frames(1);
		Assert.Contains("Firing on target", log.ToString());
		Assert.Contains("[sound] Gunfire", log.ToString());
		EnemyBehavior.fireSpeed = 0;

		GameObject contact = new GameObject("Contact") { layer = 8 };
		contact.AddComponent<Collider>();
		contact.transform.position = Enemy(-10).transform.position;
		Frames(1);
		Assert.Equal("Mission 2", Scene);
	}

	[Fact]
	public void PlaneAndPlayerCrashIntoEachOther_ThenStartLoads() {
		Play("1 Player\n1");
		testshotdown plane = FormationPlanes()[0];
		plane.transform.position = Player.transform.position;
		// Plane and player overlap at once, so both are destroyed in the same frame. The Start
		// scene is built one frame later.
		Frames(1);
		Assert.True(plane == null);
		Assert.True(Player == null);
		Frames(1);
		Assert.Equal("Start", Scene);
	}

	[Fact]
	public void ShredderDestroysWhatLeavesAndCountsPlanesAsSurvivors() {
		Play("1 Player\n1");
		Shield();
		testshotdown plane = FormationPlanes()[0];
		// Moved 200 ahead, past the Shredder's radius of 70, the plane is destroyed and counted as
		// a survivor. A player bullet leaving the same way is destroyed but not counted.
		plane.transform.position += new Vector3(0, 0, 200);
		GameObject bullet = GameObject.Instantiate(Player.GetComponent<PlayerController>().projectile, new Vector3(0, 0, -20), Quaternion.identity);
		Frames(1);
		Assert.True(plane == null);
		Assert.Equal(1, ScoreKeeper.missionSurvivors);
		bullet.transform.position += new Vector3(0, 0, 200);
		Frames(1);
		Assert.True(bullet == null);
		Assert.Equal(1, ScoreKeeper.missionSurvivors);
	}

	[Fact]
	public void DisplayShowsBothScoresAndTheMissionSeconds() {
		// 61 frames are just over one second, so the Timer shows 1 and never 2. The Text stub
		// writes a line only when its value changes.
		string output = Play("1 Player\n61");
		Assert.Contains("[P1 Score] P1 Score: 0", output);
		Assert.Contains("[P2 Score] P2 Score: 0", output);
		Assert.Contains("[Timer] 1", output);
		Assert.DoesNotContain("[Timer] 2", output);
	}

	[Fact]
	public void CameraMovesEveryFrameAndTheSummaryLoadsAtTwoMinutes() {
		Play("1 Player\n1");
		Shield();
		Transform dolley = GameObject.Find("Camera Dolley").transform;
		float start = dolley.position.z;
		Frames(10);
		// Ten frames move the dolley 5, which is 30 a second. With Play's 1 frame, 1 + 10 + 7189 =
		// 7200 frames, or 120 seconds, still leave Mission 1 up. The summary is built after one
		// more frame.
		Assert.Equal(start + 5, dolley.position.z, 3);
		Frames(7189);
		Assert.Equal("Mission 1", Scene);
		Frames(1);
		Assert.Equal("Level Summary", Scene);
	}

	[Fact]
	public void SummaryShowsTheMissionsPercentAndBonus_ThenTheNextMission() {
		Play("2 Players\n1");
		Shield();
		List<testshotdown> planes = FormationPlanes();
		planes[0].transform.position += new Vector3(0, 0, 200);
		// One plane leaves as a survivor and three are shot, so 3 of 4 is 75%. That band gives
		// 3000, plus 1000 for mission 1, so each player gets 4000, and player 1 also has 3 × 35.
		for (int i = 1; i <= 3; i++) planes[i].TakeAHit(2);
		Frames(2);
		Object.FindObjectOfType<LevelManager>().Loadlevel("Level Summary");
		Frames(303);
		Assert.Contains("[Percent] Percent Shot Down: 75%", log.ToString());
		Assert.Contains("[Bonus] Bonus Points: 4000", log.ToString());
		Assert.Equal(3 * 35 + 4000, ScoreKeeper.P1score);
		Assert.Equal(4000, ScoreKeeper.P2score);
		Assert.DoesNotContain("Coral Sea", log.ToString());
		Frames(300);
		Assert.Contains("[Percent] Next Mission:\nCoral Sea", log.ToString());

		Object.FindObjectOfType<Summary>().LoadNextMission();
		Frames(2);
		Assert.Equal("Mission 2", Scene);
		Assert.Equal(0, ScoreKeeper.missionKills + ScoreKeeper.missionSurvivors);
		Object.FindObjectOfType<LevelManager>().Loadlevel("Level Summary");
		Frames(2);
		Object.FindObjectOfType<Summary>().LoadNextMission();
		Frames(1);
		Assert.Equal("Start", Scene);
	}

	[Theory]
	[InlineData(49, 0)]
	[InlineData(50, 1000)]
	[InlineData(69, 2000)]
	[InlineData(70, 3000)]
	[InlineData(80, 4000)]
	[InlineData(89, 5000)]
	[InlineData(90, 10000)]
	[InlineData(95, 20000)]
	[InlineData(100, 50000)]
	public void BonusPointsGoByPercentBandPlusAThousandAMission(int percent, int bonus) {
		Engine.Reset();
		LevelManager.missionNo = 2;
		ScoreKeeper keeper = new GameObject("Player GUI").AddComponent<ScoreKeeper>();
		// missionNo 2 adds 2000, so each band's bonus is checked plus 2000: 89 gives 5000 + 2000,
		// while 90 jumps to 10000 + 2000.
		Assert.Equal(bonus + 2000, keeper.CalculateBonusPoints(percent));
	}

	[Fact]
	public void MissionReportOfAnEmptyMissionIsZero() {
		ScoreKeeper.NewMission();
		Assert.Equal(0, new GameObject("Player GUI").AddComponent<ScoreKeeper>().MissionReport());
	}

	[Fact]
	public void HealthBarShowsTheSpriteForTheHealthBand() {
		Engine.Reset();
		GameObject go = new GameObject("Health Bar");
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		HealthBar bar = go.AddComponent<HealthBar>();
		bar.healthBar = Enumerable.Range(0, 10).Select(i => new Sprite { name = "Bar " + i }).ToArray();
		// Bands are 50 wide, counting down from 500: 450 shows Bar 1, 449 already Bar 2, 300 Bar 4
		// and 50 Bar 9.
		foreach ((float health, string sprite) in new[] { (450f, "Bar 1"), (449f, "Bar 2"), (300f, "Bar 4"), (50f, "Bar 9") }) {
			bar.HealthStatus(health);
			Assert.Equal(sprite, renderer.sprite.name);
		}
		CaptureConsole();
		bar.healthBar[4] = null;
		// 349 falls in the band of the removed Bar 4, so an error is logged and the renderer is
		// expected to show Bar 9.
		bar.HealthStatus(349);
		Assert.Equal("Bar 9", renderer.sprite.name);
		Assert.Contains("Error: Missing healthBar sprite", log.ToString());
	}

	[Fact]
	public void PositionMarkersDoNothingInPlay() {
		Play("1 Player\n30");
		Transform formation = GameObject.Find("Enemy Formation").transform;
		Transform slot = formation.Cast<Transform>().First();
		Assert.NotNull(slot.GetComponent<Position>());
		Assert.Equal(formation.position.z, slot.position.z, 3);
		Assert.Equal(-16, slot.position.x, 3);
	}
}
