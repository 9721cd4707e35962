using UnityEngine;

/// <summary>
/// Blood control.
/// The life bar: it drains once the first chop starts the round, each chop adds to it, and the
/// round ends when it runs out.
/// </summary>
public class BloodControl : MonoBehaviour {
	/// <summary>
	/// What the last chop adds to the bar; the bar takes it once.
	/// </summary>
	public static float detal_blood;
	float blood;
	// Use this for initialization
	void Start () {
		// Statics survive a scene reload, so each round resets them.
		blood = 1;
		detal_blood = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (TreeObjControl.start_game == true && Play.check_die == false) {
			// A full bar drains in 10 seconds.
			blood = blood - Time.deltaTime / 10 + detal_blood;
			detal_blood = 0;
			if (blood > 1)
				blood = 1;
			if (blood <= 0) {
				blood = 0;
				Play.check_die = true;
			}
		}
		transform.localScale = new Vector2 (blood, transform.localScale.y);
	}
}
