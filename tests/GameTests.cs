/*
 * Drives the game the way a player would and checks what happens. Each test calls Program.Start,
 * sends input commands through Program.Run (click, press, release, drag, touch, wait, show), then
 * inspects tagged scene objects, the static counters on InputController and GameManager,
 * Host.Level and the GUI.drawn list. The prefs file path comes from an environment variable, and
 * the game keeps its state in static fields, so the tests must run one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scenes that the example builds, fed with its commands, from its own empty
/// prefs file. Buttons on screen (y up): up 160 240, down 160 30, right 300 140, bomb 1124 116,
/// pause 1210 640, resume 640 360; level cell 1 is at 208 504 and cell 2 at 352 504.
/// </summary>
public class GameTests
{
	public GameTests ()
	{
		// xUnit builds a new instance for each test, so each test gets a new empty temp file.
		// PlayerPrefs reads the path on every call, sees no lines and starts with no keys.
		System.Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.GetTempFileName ());
	}

	static void Run (params string[] lines)
	{
		// Each command must return an empty string. Any other text fails the test and shows that
		// text.
		foreach (string line in lines)
			Assert.Equal ("", Program.Run (line));
	}

	static Transform Find (string tag)
	{
		// Takes the first match and throws if nothing carries the tag.
		return GameObject.FindGameObjectsWithTag (tag) [0].transform;
	}

	static Transform OpenLevel (bool android = false)
	{
		Program.Start (android);
		// On a touch platform the stub Input feeds the first finger to mouse button 0, so a
		// began/ended pair on cell 1 works like a click there.
		if (android)
			Run ("touch 0 began 208 504", "touch 0 ended 208 504", "wait 0.02");
		else
			Run ("click 208 504", "wait 0.02");
		return Find ("player");
	}

	// Puts the player on a cell and drops a bomb there.
	static void DropBomb (Transform player, float x, float z)
	{
		// Y is 1, the height the other tests use for scene objects. The bomb button at 1124 116
		// then drops the bomb on this cell.
		player.position = new Vector3 (x, 1, z);
		Run ("click 1124 116");
	}

	// The map cell as show prints it.
	static char Cell (int x, int z)
	{
		string[] lines = Program.Run ("show").Split ('\n');
		// Rows count back from the end of the output and columns are offset by 8. For example, z 2
		// reads line Length-9 and x -3 reads column 5.
		return lines [lines.Length - 12 + 5 - z] [x + 8];
	}

	[Fact]
	public void LevelListOpensLevelOneForANewPlayerAndShowsSavedProgress ()
	{
		Program.Start (false);
		// A new player has only level 1 unlocked.
		Assert.Equal (1, EncryptedPlayerPrefs.GetInt ("unlock_Level"));
		Assert.StartsWith ("  1:0        2:locked", Program.Run ("show"));

		EncryptedPlayerPrefs.SetInt ("unlock_Level", 3);
		EncryptedPlayerPrefs.SetInt ("max_score_level_2", 120);
		Program.Start (false);
		string screen = Program.Run ("show");
		Assert.StartsWith ("  1:0        2:120      3:0        4:locked", screen);
		// Split returns one more piece than there are matches, which is why 1 is subtracted.
		Assert.Equal (18, screen.Split ("locked").Length - 1);
	}

	[Fact]
	public void ClickOnAnOpenCellOpensThatLevel ()
	{
		EncryptedPlayerPrefs.SetInt ("unlock_Level", 2);
		Program.Start (false);
		Run ("click 352 504");
		Assert.Equal (2, Host.Level);
		Assert.Equal (2, GameController.GameLevel);
	}

	[Fact]
	public void LockedCellOrReleaseMoreThan15PixelsAwayOpensNothing ()
	{
		Program.Start (false);
		// Cell 2 is still locked. The release at 224 is 16 px from the press at 208, so it opens
		// nothing. A release at 223 is 15 px away and opens level 1.
		Run ("click 352 504", "press 208 504", "release 224 504");
		Assert.Equal (1, Host.Level);
		Run ("press 208 504", "release 223 504");
		Assert.Equal (2, Host.Level);
	}

	[Theory]
	[InlineData ("160 240", 0, 1)]
	[InlineData ("160 30", 0, -1)]
	[InlineData ("40 140", -1, 0)]
	[InlineData ("300 140", 1, 0)]
	public void HoldingAnArrowWalksThePlayerAndReleasingStopsIt (string button, int x, int z)
	{
		Transform player = OpenLevel ();
		player.position = new Vector3 (-5, 1, -2);
		// The second wait checks that the player stops after release. It must end within 0.05 of
		// one cell from the start.
		Run ("press " + button, "wait 1", "release " + button, "wait 1");
		Assert.InRange (player.position.x, -5 + x - 0.05f, -5 + x + 0.05f);
		Assert.InRange (player.position.z, -2 + z - 0.05f, -2 + z + 0.05f);
	}

	[Fact]
	public void ShoesSetTheSpeedAndAStoneStopsThePlayer ()
	{
		Transform player = OpenLevel ();
		InputController.NumberShoe = 2;
		// With two shoes the player walks two units in one second. The narrow range below shows
		// the walk upward stopped against the stone before it reached a whole cell.
		Run ("press 160 30", "wait 1", "release 160 30");
		Assert.InRange (player.position.z, 1.9f, 2.1f);
		Run ("press 160 240", "wait 2", "release 160 240");
		Assert.InRange (player.position.z, 4.05f, 4.1f);
	}

	[Fact]
	public void TheNavFingerSteersThePlayerOnATouchPlatform ()
	{
		Transform player = OpenLevel (true);
		PlayerController walker = player.GetComponent<PlayerController> ();
		Run ("touch 3 began 160 30", "wait 1");
		Assert.InRange (player.position.z, 2.9f, 3.1f);
		// Sliding the same finger onto the up arrow turns the player to face +z.
		Run ("touch 3 moved 160 240");
		Assert.Equal (1f, player.forward.z, 3);
		Run ("touch 3 ended 160 240", "wait 1");
		Assert.False (walker.isMoving);
		Assert.InRange (player.position.z, 2.9f, 3.1f);

		// A second finger inside the pad but off the arrows stops the walk and frees the nav finger.
		Run ("touch 3 began 160 30", "touch 4 began 160 140", "touch 4 ended 160 140", "touch 3 ended 160 30", "wait 1");
		Assert.False (walker.isMoving);
		Assert.InRange (player.position.z, 2.9f, 3.1f);
	}

	[Fact]
	public void BombButtonDropsABombOnTheRoundedCellForTwoPoints ()
	{
		Transform player = OpenLevel ();
		InputController.Score = 5;
		DropBomb (player, -7, 3.6f);
		Transform bomb = Find ("bomb");
		// The drop z of 3.6 rounds to cell 4. The bomb goes on layer 15 and costs two points,
		// taking the score from 5 to 3.
		Assert.Equal (new Vector3 (-7, 1, 4), bomb.position);
		Assert.Equal (15, bomb.gameObject.layer);
		Assert.Equal (3, InputController.Score);
		Assert.Equal (0, InputController.MaxBombNumber);

		// With no bomb left, the button neither adds a bomb nor takes points.
		Run ("click 1124 116");
		Assert.Single (GameObject.FindGameObjectsWithTag ("bomb"));
		Assert.Equal (3, InputController.Score);

		InputController.MaxBombNumber = 1;
		InputController.Score = 1;
		DropBomb (player, -7, 2);
		// With only 1 point the score ends at 0, not -1.
		Assert.Equal (0, InputController.Score);
	}

	[Fact]
	public void BombAndPauseFireOnlyWhenReleasedOnTheirButton ()
	{
		OpenLevel ();
		// The release for the pause button lands 140 px below its press, so the game does not
		// pause.
		Run ("press 1124 116", "release 900 116", "press 1210 640", "release 1210 500");
		Assert.Empty (GameObject.FindGameObjectsWithTag ("bomb"));
		Assert.Equal (1f, Time.timeScale);

		OpenLevel (true);
		Run ("touch 1 began 1124 116", "touch 1 ended 900 116");
		Assert.Empty (GameObject.FindGameObjectsWithTag ("bomb"));
		Run ("touch 1 began 1124 116", "touch 1 ended 1124 116");
		Assert.Single (GameObject.FindGameObjectsWithTag ("bomb"));
	}

	/// <summary>
	/// Fire 4: bomb A at -7 2 sets off bomb B at -6 2, and both flames reach the enemy at -4 2 and
	/// the brick at -3 2, which count once each. Stones: the pillar at -6 3 shields the brick at
	/// -6 4, and the border stone at -7 5 stops A's flame a cell early, sparing the enemy at -7 4.
	/// </summary>
	[Fact]
	public void TheBlastDestroysBricksKillsEnemiesChainsBombsAndStopsAtStones ()
	{
		Transform player = OpenLevel ();
		InputController.NumberFire = 4;
		InputController.MaxBombNumber = InputController.NumberBomb = 2;
		DropBomb (player, -7, 2);
		DropBomb (player, -6, 2);
		// Moves the player out of both blasts. The wait of 2.9 s places the enemies just before
		// the 3 s fuse ends, so their own walk cannot carry them away first.
		player.position = new Vector3 (3, 1, 4);
		Run ("wait 2.9");
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy");
		enemies [0].transform.position = new Vector3 (-4, 1, 2);
		enemies [1].transform.position = new Vector3 (-7, 1, 4);
		Run ("wait 1.5");

		Assert.Equal (10, InputController.Score);
		Assert.Equal (enemies [1], GameObject.FindGameObjectsWithTag ("enemy").Single ());
		Assert.Equal ('.', Cell (-3, 2));
		Assert.Equal ('B', Cell (-6, 4));
		// Both bombs are gone, so both slots are free again.
		Assert.Equal (2, InputController.MaxBombNumber);
		Assert.Equal (5, GameManager.NumberBrickLive);
		Assert.Equal (1, GameManager.NumberEnemyLive);
	}

	[Fact]
	public void ADestroyedBrickShowsItsItemAndTheLastOneTheKey ()
	{
		Transform player = OpenLevel ();
		Assert.Equal (6, GameManager.NumberBrickLive);
		Assert.Equal (2, GameManager.NumberEnemyLive);
		Run ("click 1124 116", "press 160 30", "wait 2", "release 160 30", "wait 1.2");
		Assert.True (GameObject.FindGameObjectsWithTag ("item").Single ().transform.position.x == -6);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("key"));

		foreach (GameObject brick in GameObject.FindGameObjectsWithTag ("brick"))
			if (brick.transform.position.x != -6)
				brick.GetComponent<BrickController> ().Dead ();
		Assert.Single (GameObject.FindGameObjectsWithTag ("key"));
	}

	[Fact]
	public void EnemiesWalkTurnAtWallsAndSetOffBombsTheyWalkInto ()
	{
		Transform player = OpenLevel ();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy");
		Transform walker = enemies.Single (e => e.transform.position.x == 1).transform;
		Transform turner = enemies.Single (e => e.transform.position.x == 7).transform;
		DropBomb (player, 1, 2);
		player.position = new Vector3 (-7, 1, 4);
		Run ("wait 1");
		Assert.True (walker.position.z > 0.5f);
		// It walks into the bomb at 1 2 long before the 3 s fuse, and dies in the blast.
		Run ("wait 0.5");
		// The count is back to 1 well before the fuse would end, so the enemy set the bomb off.
		Assert.Equal (1, InputController.MaxBombNumber);
		Assert.Equal (10, InputController.Score);

		// Placed facing +z just short of row 4. After one second it must have turned without
		// passing 4.11.
		turner.position = new Vector3 (3, 1, 3.5f);
		turner.forward = Vector3.forward;
		Run ("wait 1");
		Assert.True (turner.forward.z < 0.5f);
		Assert.True (turner.position.z < 4.11f);
	}

	[Fact]
	public void PauseFreezesTimeAndResumeGivesItBack ()
	{
		OpenLevel ();
		GameObject hud = InputController.staticScript.gameObject;
		GameObject menu = InputController.staticScript.MenuControll;
		Transform enemy = Find ("enemy");
		Run ("click 1210 640");
		Vector3 frozen = enemy.position;
		Run ("wait 1");
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (frozen, enemy.position);
		Assert.True (menu.activeSelf);
		Assert.False (hud.activeSelf);
		// GUI.drawn holds only the last OnGUI pass, with y pointing down. The rect centre 640, 360
		// maps to y 720-360 = 360, which is where the resume click lands.
		Assert.Contains ("textResume (540, 310, 200, 100)", GUI.drawn);

		Run ("click 640 360", "wait 1");
		Assert.Equal (1f, Time.timeScale);
		Assert.NotEqual (frozen, enemy.position);
		Assert.False (menu.activeSelf);
		Assert.True (hud.activeSelf);

		// A finger that lifts off an arrow while paused no longer steers after resume.
		Transform player = OpenLevel (true);
		// Finger 0 holds the down arrow, finger 1 taps pause, and finger 0 lifts while the game is
		// paused.
		Run ("touch 0 began 160 30", "touch 1 began 1210 640", "touch 1 ended 1210 640", "touch 0 ended 160 30");
		Run ("touch 2 began 640 360", "touch 2 ended 640 360", "wait 1");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (player.GetComponent<PlayerController> ().isMoving);
	}

	[Fact]
	public void MouseDragPansTheCameraAndFingersPinchOrTurnIt ()
	{
		OpenLevel ();
		Transform camera = InputController.staticScript.MainCamera;
		Vector3 start = camera.position;
		Run ("press 640 360", "drag 700 360", "release 700 360");
		// A 60 px drag to the right moves the camera 7.2 units left, which is 0.12 units per
		// pixel.
		Assert.Equal (start.x - 7.2f, camera.position.x, 3);

		OpenLevel (true);
		camera = InputController.staticScript.MainCamera;
		start = camera.position;
		// The fingers spread from 280 px apart to 480 px apart, which moves the camera 4 units
		// along its forward axis.
		Run ("touch 0 began 500 360 1 began 780 360", "touch 0 moved 400 360 1 moved 880 360");
		Assert.True ((camera.position - start - camera.forward * 4f).magnitude < 1e-3f);
		Quaternion turned = camera.rotation;
		// Moving both fingers up 40 px together turns the camera and does not move it forward.
		Run ("touch 0 moved 400 400 1 moved 880 400");
		Assert.NotEqual (turned, camera.rotation);
	}

	[Fact]
	public void TheHudDrawsTheCountersAndTheScoreButNoBombButtonWithNoBombLeft ()
	{
		OpenLevel ();
		InputController.Score = 12;
		// One frame lets OnGUI draw again with the new score.
		Run ("wait 0.02");
		Assert.Contains ("\"x3\" (990, 640, 64, 64)", GUI.drawn);
		Assert.Contains ("\"Score: 12\" (100, 20, 300, 70)", GUI.drawn);
		// In y-up terms the rect centre is 1060+64 = 1124 and 720-(540+64) = 116, which is the
		// bomb button.
		Assert.Contains ("textBomb (1060, 540, 128, 128)", GUI.drawn);
		Run ("click 1124 116");
		Assert.DoesNotContain ("textBomb (1060, 540, 128, 128)", GUI.drawn);
		Assert.Contains ("\"Score: 10\" (100, 20, 300, 70)", GUI.drawn);
	}

	[Fact]
	public void APlayerInAFlameLosesAHeartAndTheLastOneEndsTheGame ()
	{
		Transform player = OpenLevel ();
		Run ("click 1124 116", "press 160 30", "wait 0.5", "release 160 30", "wait 3");
		Assert.Equal (2, InputController.NumberHeart);
		Assert.Equal (2, Host.Level);

		InputController.NumberHeart = 1;
		DropBomb (player, -7, 3);
		// The player stands inside the flame of the bomb at -7 3 when it goes off, and the last
		// heart takes the game back to scene 1.
		player.position = new Vector3 (-7, 1, 2.5f);
		Run ("wait 3.2");
		Assert.Equal (1, Host.Level);
	}

	[Fact]
	public void TheParticleFixTurnsEmissionOnOneFrameAfterTheEffectWakes ()
	{
		OpenLevel ();
		Transform prefab = Find ("brick").GetComponent<BrickController> ().effectDead;
		Transform effect = Object.Instantiate (prefab, Vector3.zero, Quaternion.identity) as Transform;
		ParticleSystem particles = effect.GetComponentInChildren<ParticleSystem> ();
		// Emission stays off until the frame after the effect is created.
		Assert.False (particles.enableEmission);
		Run ("wait 0.02");
		Assert.True (particles.enableEmission);
		Assert.True (particles.isPlaying);
	}
}
