using UnityEngine;

public class Woodthrow : MonoBehaviour {
	private GameObject Player;
	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag ("char");
				// Impulse of 4 toward the chop's side and 5 upward; removed after 2 seconds.
				this.rigidbody2D.AddForce (new Vector2 (TreeObjControl.throwwood * 4, 5), ForceMode2D.Impulse);
		Destroy (this.gameObject, 2);
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.Rotate (0, 0, 5);
	}
}
