/*
 * Plays the game through the stub engine under xUnit: each test loads a scene that Scenes builds,
 * feeds chops, clicks and keys through Program.Run or Application.Frame, and checks the labels,
 * positions and life bar that the screen would show. Play.check_die, PlayerPrefs and
 * Time.fixedDeltaTime outlive a test, so some tests set them before they rely on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: the tests run one after another, through the scenes that example/ builds.
public class GameTests {
	/// <summary>
	/// LoadLevel only records the name, and the Frame that follows builds the scene and sends
	/// Start, so callers get a ready scene.
	/// </summary>
	static void Load (string scene) {
		Scenes.Register ();
		Application.LoadLevel (scene);
		Application.Frame ();
	}

	// A chop, with the random branches hidden so that none ends the round.
	static void Chop (bool left) {
		foreach (var branch in GameObject.FindGameObjectsWithTag ("tree_die"))
			branch.SetActive (false);
		var tree = Object.FindObjectsOfType<TreeObjControl> () [0];
		// At the stub's 0.02 s deltaTime, 0.1 s gives five frames, and the chop lands in the first
		// of them.
		Program.Run (0.1f, left ? tree.Left : tree.Right);
	}

	static float X (string tag) { return GameObject.FindGameObjectWithTag (tag).transform.position.x; }
	static float Life () { return Object.FindObjectsOfType<BloodControl> () [0].transform.localScale.x; }

	[Fact]
	public void StartScreenStartsTheSdkOnceClickPlaysAndEscapeQuits () {
		Load ("Menu");
		var sdk = StartControl.sdkControl;
		Assert.NotNull (sdk);
		Program.Run (0.1f, () => Object.FindObjectsOfType<StartControl> () [0].gameObject.SendMessage ("OnMouseUp"));
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Load ("Menu");
		// The second load of the menu must hand back the same client, which lives in a static
		// field.
		Assert.Same (sdk, StartControl.sdkControl);
		// It is cleared first so that only the Escape press below can make the assertion pass.
		Application.quitting = false;
		Input.down.Add (KeyCode.Escape);
		// Input.down is cleared at the end of each frame, so the press counts in this one frame
		// only.
		Application.Frame ();
		Assert.True (Application.quitting);
	}

	[Fact]
	public void ChopsCountMoveThePlayerDropTheTreeAndThrowALogAwayUntilDeath () {
		Load ("GamePlay");
		var tree = Object.FindObjectsOfType<TreeObjControl> () [0].transform;
		Chop (true);
		Assert.Equal ("1", Program.Text ("lb_score"));
		Assert.Equal (-1.3f, X ("char"));
		// One chop lowers the tree by one segment spacing, 1.16, and the chop made after death
		// below still takes it to -2.32.
		Assert.Equal (-1.16f, tree.position.y, 3);
		Assert.True (Object.FindObjectsOfType<Woodthrow> ().Single ().transform.position.x > 0);
		// Two seconds, 100 frames, give the thrown log time to leave play.
		Program.Run (2);
		Assert.Empty (Object.FindObjectsOfType<Woodthrow> ());
		Chop (false);
		Assert.Equal ("2", Program.Text ("lb_score"));
		Assert.Equal (1.3f, X ("char"));
		Assert.True (Object.FindObjectsOfType<Woodthrow> ().Single ().transform.position.x < 0);
		Play.check_die = true;
		Chop (true);
		Assert.Equal ("2", Program.Text ("lb_score"));
		Assert.Equal (1.3f, X ("char"));
		Assert.Equal (-2.32f, tree.position.y, 3);
	}

	[Fact]
	public void LevelShowsAtFiftyChops () {
		Load ("GamePlay");
		for (int i = 0; i < 49; i++)
			Chop (i % 2 == 0);
		Assert.Equal ("", Program.Text ("lb_level"));
		Chop (true);
		Assert.Equal ("lv 1", Program.Text ("lb_level"));
	}

	[Fact]
	public void ASegmentBelowSevenMovesUpByTwelveSegments () {
		Load ("GamePlay");
		var lowest = Object.FindObjectsOfType<MapControl> ().OrderBy (m => m.transform.position.y).First ().transform;
		float y = lowest.position.y;
		for (int i = 0; i < 5; i++)
			Chop (false);
		// Five chops lower the segment by 5 × 1.16 = 5.8, and the wrap lifts it by 13.92, which is
		// twelve spacings.
		Assert.Equal (y - 5 * 1.16f + 13.92f, lowest.position.y, 3);
	}

	[Fact]
	public void ABranchOnThePlayersSideEndsTheRoundAndKeepsTheBest () {
		PlayerPrefs.SetInt ("high", 0);
		Load ("GamePlay");
		Chop (false);
		var segment = Object.FindObjectsOfType<MapControl> ().OrderBy (m => m.transform.position.y).ElementAt (1).transform;
		// A scale of 1 undoes any mirroring, so the branch sits at x +1.3, on the right, where
		// Chop(false) left the player.
		segment.localScale = new Vector3 (1, 1, 1);
		segment.Find ("tree").Find ("tree2").Find ("canh1").gameObject.SetActive (true);
		Assert.Null (Program.Text ("nguiscore"));
		Program.Run (0.1f, Object.FindObjectsOfType<TreeObjControl> () [0].Right);
		Assert.True (Play.check_die);
		Assert.Equal ("SCORE :2", Program.Text ("nguiscore"));
		Assert.Equal ("BEST :2", Program.Text ("nguibest"));
		Load ("GamePlay");
		// The best of 2 survives the reload because the stub's PlayerPrefs are static.
		Play.check_die = true;
		Program.Run (0.1f);
		Assert.Equal ("SCORE :0", Program.Text ("nguiscore"));
		Assert.Equal ("BEST :2", Program.Text ("nguibest"));
	}

	[Fact]
	public void TheLifeBarDrainsAfterTheFirstChopRefillsAndEndsTheRound () {
		Load ("GamePlay");
		// Eleven seconds without a chop leave the bar full, since it drains only once the first
		// chop starts the round.
		Program.Run (11);
		Assert.Equal (1, Life ());
		Chop (true);
		Program.Run (5);
		float life = Life ();
		Chop (false);
		// The chop adds 0.05; its 0.1 s drains 0.01.
		Assert.Equal (life + 0.04f, Life (), 3);
		// After about five seconds of draining the bar holds little more than 0.5, and at 0.1 a
		// second six more seconds empty it.
		Program.Run (6);
		Assert.Equal (0, Life ());
		Assert.Equal ("SCORE :2", Program.Text ("nguiscore"));
		Assert.Equal ("BEST :" + PlayerPrefs.GetInt ("high"), Program.Text ("nguibest"));
	}

	[Fact]
	public void ReplayStartsANewRoundAndEscapeGoesToTheMenu () {
		Load ("GamePlay");
		Chop (true);
		Play.check_die = true;
		// Only the first of these frames has a fixed step, as at a high frame rate; Escape comes after it.
		Time.fixedDeltaTime = 0.25f;
		Program.Run (0.1f, Object.FindObjectsOfType<Play> () [0].RePlay);
		Assert.Equal ("0", Program.Text ("lb_score"));
		Assert.False (Play.check_die);
		Input.down.Add (KeyCode.Escape);
		Program.Run (0.1f);
		// The value is static, so it is put back to 0.02 for the tests that follow.
		Time.fixedDeltaTime = 0.02f;
		Assert.Equal ("Menu", Application.loadedLevelName);
	}
}
