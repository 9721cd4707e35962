/*
 * Recycles a scrolling map piece: once it drops below y = -7 it jumps 13.92 units up, and each
 * placement randomly mirrors it horizontally and shows or hides the tree/tree2/canh1 child.
 */
using UnityEngine;

public class MapControl : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the maximum, so this yields 1 or 2, an even coin flip.
		int ranPos = Random.Range (1, 3);
		if (ranPos == 1) {
			transform.localScale = new Vector2 (-1, 1);
		}
		if (ranPos == 2) {
			transform.localScale = new Vector2 (1, 1);
		}
		Debug.Log (ranPos + string.Empty);
		int ranNum = Random.Range (1, 3);
		if (ranNum == 1) {
			transform.Find ("tree").Find ("tree2").Find ("canh1").active = false;
				}
		}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y < -7f) {
			Vector3 posY = transform.position;
			// Example: at y = -7.1 the piece moves to 6.82.
			posY.y = posY.y + 13.92f;
			transform.position = posY;
			int ranPos = Random.Range (1, 3);
			if (ranPos == 1) {
				transform.localScale = new Vector2 (-1, 1);
			}
			if (ranPos == 2) {
				transform.localScale = new Vector2 (1, 1);
			}
			int ranNum = Random.Range (1, 3);
			if (ranNum == 1) {
				transform.Find ("tree").Find ("tree2").Find ("canh1").active = false;
			}
			if (ranNum == 2) {
				transform.Find ("tree").Find ("tree2").Find ("canh1").active = true;
			}
		}
	
	}
	public void FixedUpdate(){

	}
}
