/*
 * Wraps an SDK client obtained from a factory: it forwards start, exit and test calls to that
 * client and re-raises its ISDKListener callbacks as .NET events, with itself as sender.
 */
using System;
using SDK.Common;
/*
* SDKControl
*/
namespace SDK.Api
{

	public class SDKControl:ISDKListener
	{
		
		private SDKClient client;
		
	
		public SDKControl()
		{
			// Passes itself as the listener whose callbacks are implemented below.
			client = SDKClientFactory.GetISDKClient (this);

		}
		
		
		/// <summary>
		/// The empty delegate lets these events be raised with no subscribers and not throw.
		/// </summary>
		public event System.EventHandler<System.EventArgs> SDKFinishedListener = delegate {};
		public event System.EventHandler<System.EventArgs> SDKFinishedExcuteListener = delegate {};
		public event System.EventHandler<System.EventArgs> SDKErrorListener = delegate {};
		void ISDKListener.OnFinishedListener() 
		{
			SDKFinishedListener( this, System.EventArgs.Empty);
		}
		void ISDKListener.OnFinishedExcuteListener() 
		{
			SDKFinishedExcuteListener(this,EventArgs.Empty);
		}
		void ISDKListener.OnErrorListener(){
			SDKErrorListener(this,EventArgs.Empty);

		}
		public void startSDK(){
			client.startSDK ();
		}
		public void exitApp (){

			client.exitApp ();
		}

		public void showTest(string str){

			client.showTest (str);
		}

	}
	
	
	
}
