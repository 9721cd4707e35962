// Stand-in for the ad and platform SDK, an ad service that can't be had here: the SDK reports that
// it started, exitApp quits, and there are never any ads.
using System;
using UnityEngine;

namespace SDK.Common {
	public interface ISDKListener {
		void OnFinishedListener ();
		void OnFinishedExcuteListener ();
		void OnErrorListener ();
	}

	public class SDKClient {
		ISDKListener listener;

		public SDKClient (ISDKListener listener) { this.listener = listener; }
		public void startSDK () { listener.OnFinishedListener (); }
		public void exitApp () { Application.Quit (); }
		public void showTest (string str) { Console.WriteLine (str); }
	}

	public static class SDKClientFactory {
		public static SDKClient GetISDKClient (ISDKListener listener) { return new SDKClient (listener); }
	}

	public class AdListenerEventAgr : EventArgs {
		public string param;
	}

	public class InterstitialAdControl {
		public event EventHandler<AdListenerEventAgr> AdOpened, AdFailed, AdDismissed;

		public void setAdListener () { }
		public AndroidJavaObject loadAd (string name) { return null; }

		/// <summary>
		/// No ad ever loads, so showing one fails with the placement's name.
		/// </summary>
		public void showAd (string name, AndroidJavaObject ad) {
			AdFailed (this, new AdListenerEventAgr { param = name });
		}
	}
}
