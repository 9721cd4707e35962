using SDK.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start control.
/// This script control all function in start screen.
/// -SDK Call Back
///  + Start SDK Call Back.
/// </summary>
public class StartControl : MonoBehaviour {
	private bool start;
	private float deg;
	/// <summary>
	/// The count play.
	/// To avoid repetitive start of sdk.
	/// </summary>
	private static int countPlay = 0;

	/// <summary>
	/// The instance of SDKControl.
	/// </summary>
	public static SDKControl sdkControl = null;

	/// <summary>
	/// Start this instance.
	/// start SDK when countPlay = 0.
	/// </summary>
	void Start () {
		//Call Start SDK.
		if (countPlay == 0) {
			// countPlay and sdkControl are static, so they outlive a reload of this scene and the
			// SDK is started only on the first Start of the session.
			sdkControl = new SDKControl();
			sdkControl.SDKFinishedListener += HandleSDKFinished;
			sdkControl.SDKFinishedExcuteListener += HandleSDKFinishedExcute;
			sdkControl.SDKErrorListener += HandleSDKError;
			//call start SDK.
			sdkControl.startSDK();
			//Increase countPlay
			countPlay++;
		}
		deg = 0;
		start = false;
		StartCoroutine(WaitForStart(3.5f));
	}

	void Update () {
		//call exit SDK.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Quit directly only when no SDK control exists.
			if (sdkControl != null) {
				sdkControl.exitApp();
			} else {
				Application.Quit();
			}
		}
		// Once the 3.5 second delay has passed, this sets the z rotation to deg every frame, which
		// holds any other rotation at 0 degrees.
		if (start) {
			transform.eulerAngles = new Vector3(0f, 0f, deg);
		}
	}

	/// <summary>
	/// This fires only if this object has a Collider.
	/// </summary>
	void OnMouseUp() {
		Application.LoadLevel("GamePlay");
	}

	IEnumerator WaitForStart(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		start = true;
	}

	/// <summary>
	/// Handles the SDK finished event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	public void HandleSDKFinished(object sender, System.EventArgs args) {
	}
	
	/// <summary>
	/// Handles the SDK finished excute event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	public void HandleSDKFinishedExcute(object sender, System.EventArgs args) {
	}
	
	/// <summary>
	/// Handles the SDK error event.
	/// It Will be call when the startSDK has some error.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	public void HandleSDKError(object sender, System.EventArgs args) {
	}
}
