/*
 * Handles left and right chop inputs: unless Play reports the player dead, it plays a cut sound,
 * sets static flags read by Play, Woodthrow and BloodControl, raises the score, spawns a wood
 * piece and lowers this object by 1.16 units. Start resets the static score, level and flags, and
 * Update redraws the score label every frame. Left and Right set throwwood before spawning because
 * Woodthrow reads it when the piece starts.
 */
using UnityEngine;

public class TreeObjControl : MonoBehaviour {
	UILabel lb_socre;
	UILabel lb_level;
	public static int score=0,level=0;
	public GameObject wood;
	public static float throwwood=-1;
	public static bool start_game;
	public AudioClip cut;
	// Use this for initialization
	void Start () {
		score = 0;
		level = 0;
						throwwood = -1;
						start_game = false;
						lb_socre = GameObject.FindGameObjectWithTag ("lb_score").GetComponent<UILabel> ();
				lb_level = GameObject.FindGameObjectWithTag("lb_level").GetComponent<UILabel>();
		lb_level.text=string.Empty;
		show=true;
	}
	bool show=true;
	// Update is called once per frame
	void Update () {
			lb_socre.text = string.Empty + score;
	}

		void FixedUpdate(){

		}

		float startTime ;
		float journeyLength;
		float speed = 0.5f;

		void checklevel()
		{
			// Called right after score rises by one, so level goes up at each multiple of 50: 50
			// shows "lv 1", 100 shows "lv 2".
			if(score%50==0)
			{
				level++;
				lb_level.text = "lv "+ level;
			}
		}
		public void Left()
		{

						if (Play.check_die == true)
								return;
			AudioSource.PlayClipAtPoint (cut, new Vector3 (0, 0, 0));
			start_game = true;
						Play.anim.SetTrigger ("isdash");
						Play.left = true;
						Play.right = false;
						// Woodthrow multiplies this by 4 for its sideways impulse, so 1 throws the
						// piece toward +x; Right uses -1.
						throwwood = 1;
						BloodControl.detal_blood =0.05f;
		
						if (Play.check_die == false) {
								score++;
				checklevel ();
								
				GameObject.Instantiate (wood, new Vector3 (0, -4, 0), Quaternion.identity);
			
								Vector3 change = gameObject.transform.position;
				change.y -= 1.16f;
								gameObject.transform.position = change;

					
						}
				
		}

		public void Right()
		{

						if (Play.check_die == true)
								return;
			AudioSource.PlayClipAtPoint (cut, new Vector3 (0, 0, 0));
			start_game = true;
						Play.anim.SetTrigger ("isdash");
								 Play.right = true;
								throwwood =-1;
								BloodControl.detal_blood =0.05f;
						if (Play.check_die == false) {

								score++;
					checklevel();
					GameObject.Instantiate (wood, new Vector3 (0, -4, 0), Quaternion.identity);
							
								
								Vector3 change = gameObject.transform.position;
					change.y -= 1.16f;
								gameObject.transform.position = change;
								
								
						}

		}
}
