// Plays the Unity host's part: builds the Menu and GamePlay scenes out of the real scripts, with blank
// placeholders for art, runs frames, takes typed commands and prints a line for what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes {
	public static void Register () {
		Application.scenes ["Menu"] = Menu;
		Application.scenes ["GamePlay"] = GamePlay;
	}

	public static void Menu () {
		Make ("start", null, null, 0, 0, typeof(StartControl), typeof(BoxCollider2D));
	}

	public static void GamePlay () {
		var play = Make ("player", "char", null, 1.3f, -3, typeof(Play), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<Play> ();
		play.fail = new AudioClip { name = "fail" };
		play.rip = Prefab ("rip");
		play.rip1 = Prefab ("rip1");
		Make ("score", "lb_score", null, 0, 4, typeof(UILabel));
		Make ("level", "lb_level", null, 0, 3.5f, typeof(UILabel));
		var gameover = Make ("gameover", "gameover", null, 0, 0);
		Make ("score", "nguiscore", gameover, 0, 1, typeof(UILabel));
		Make ("best", "nguibest", gameover, 0, -1, typeof(UILabel));
		Make ("blood", null, null, 0, 4.5f, typeof(BloodControl));
		var tree = Make ("tree", null, null, 0, 0, typeof(TreeObjControl));
		var control = tree.GetComponent<TreeObjControl> ();
		control.cut = new AudioClip { name = "cut" };
		control.wood = Prefab ("wood", typeof(Rigidbody2D), typeof(Woodthrow));
		// 12 segments 1.16 apart, as MapControl wraps them by 13.92; the lowest branch starts above
		// the player's reach and comes to its height after one chop.
		for (int i = 0; i < 12; i++) {
			var segment = Make ("segment", null, tree, 0, -2 + i * 1.16f, typeof(MapControl));
			var branch = Make ("canh1", "tree_die", Make ("tree2", null, Make ("tree", null, segment, 0, 0), 0, 0), 1.3f, 0, typeof(BoxCollider2D));
			branch.GetComponent<BoxCollider2D> ().size = new Vector2 (1, 0.5f);
		}
	}

	static GameObject Make (string name, string tag, GameObject parent, float x, float y, params Type[] types) {
		var o = new GameObject (name, types);
		o.tag = tag ?? o.tag;
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3 (x, y, 0);
		return o;
	}

	static GameObject Prefab (string name, params Type[] types) {
		var o = Make (name, null, null, 0, 0, types);
		o.prefab = true;
		return o;
	}
}

public static class Program {
	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register ();
		Application.LoadLevel ("Menu");
		Application.Frame ();
		Console.WriteLine (Status ());
		string line;
		while (!Application.quitting && (line = Console.ReadLine ()) != null) {
			string[] word = line.Trim ().Split (' ');
			Action events = null;
			float seconds = 0.1f;
			switch (word [0]) {
			case "click":
				events = () => { foreach (var box in Object.FindObjectsOfType<BoxCollider2D> ()) box.gameObject.SendMessage ("OnMouseUp"); };
				break;
			case "left":
				events = () => Object.FindObjectsOfType<TreeObjControl> ().FirstOrDefault ()?.Left ();
				break;
			case "right":
				events = () => Object.FindObjectsOfType<TreeObjControl> ().FirstOrDefault ()?.Right ();
				break;
			case "replay":
				events = () => Object.FindObjectsOfType<Play> ().FirstOrDefault ()?.RePlay ();
				break;
			case "esc":
				Input.down.Add (KeyCode.Escape);
				break;
			case "wait":
				seconds = word.Length > 1 && float.TryParse (word [1], out seconds) ? seconds : 0;
				break;
			default:
				Console.WriteLine ("commands: click, left, right, replay, esc, wait S");
				continue;
			}
			Run (seconds, events);
			Console.WriteLine (Status ());
		}
	}

	// Runs frames for the given seconds, at least one, with the input events in the first.
	public static void Run (float seconds, Action events = null) {
		Application.Frame (events);
		for (seconds -= Time.deltaTime; seconds > 0.001f; seconds -= Time.deltaTime)
			Application.Frame ();
	}

	/// <summary>
	/// The screen as a line: the scene, and in GamePlay the labels, the player's side, the life bar,
	/// the next branches above the player (side and height over it), the log pieces' x and the
	/// game-over panel.
	/// </summary>
	public static string Status () {
		var player = GameObject.FindGameObjectWithTag ("char");
		if (player == null)
			return Application.loadedLevelName;
		Vector3 p = player.transform.position;
		var branches = GameObject.FindGameObjectsWithTag ("tree_die").Select (b => b.transform.position).Where (b => b.y > p.y - 0.75f).OrderBy (b => b.y).Take (4);
		string status = Application.loadedLevelName + " | score " + Text ("lb_score") + " | level " + Text ("lb_level") + " | " + Side (p.x)
			+ " | life " + Object.FindObjectsOfType<BloodControl> () [0].transform.localScale.x.ToString ("0.00")
			+ " | branches " + string.Join (" ", branches.Select (b => Side (b.x) + " " + (b.y - p.y).ToString ("+0.00;-0.00")))
			+ " | wood " + string.Join (" ", Object.FindObjectsOfType<Woodthrow> ().Select (w => w.transform.position.x.ToString ("0.00")));
		return GameObject.FindGameObjectWithTag ("nguibest") == null ? status : status + " | GAME OVER " + Text ("nguiscore") + " " + Text ("nguibest");
	}

	// A label's text, or null while it isn't shown.
	public static string Text (string tag) {
		return GameObject.FindGameObjectWithTag (tag)?.GetComponent<UILabel> ().text;
	}

	static string Side (float x) {
		return x < 0 ? "left" : "right";
	}
}
