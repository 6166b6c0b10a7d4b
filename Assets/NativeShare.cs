/*
 * Hands a share request to an Android Java helper and passes its result back to one pending
 * callback. Share and ShareDirect store the callback, then create the helper and give it the text,
 * the image path and, for direct sharing, a target platform. They also pass the name of the "Main"
 * object and of SocialSharingCallback, which the helper calls with a JSON reply. That reply is
 * parsed into ShareCallbackData, and the stored callback runs once and is cleared. Only one
 * callback is held, so a new share replaces any that is still waiting.
 */
using UnityEngine;
using System;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// Native share class for Android
/// </summary>
public class NativeShare : MonoBehaviour
{
	#region Delegates & Callbacks
	public delegate void ShareCallback( bool success, string socialActivity );
	/// <summary>
	/// Shape of the JSON reply; the field names must match its keys for JsonReader to fill them.
	/// </summary>
	[Serializable]
	public class ShareCallbackData
	{
		public bool completed;
		public bool error;
		public string activityType;
	}
	#endregion

	#region Variables
	private static NativeShare sInstance;
	private ShareCallback mShareCallback;
	#endregion

	#region Properties
	/**
	 * Get singleton instance
	 */
	public static NativeShare Instance
	{
		// Looks up the object named "Main" and reuses or adds a NativeShare on it, so that replies
		// addressed to "Main" reach this component.
		get {
			if ( sInstance == null ) {
				GameObject mainObj = GameObject.Find( "Main" );
				sInstance = mainObj.GetComponent<NativeShare>();
				if ( sInstance == null ) {
					sInstance = mainObj.AddComponent<NativeShare>();
				}
			}
			return sInstance;
		}
	}
	#endregion

	public void Share( string shareText, string imagePath, string url, string subject = "", ShareCallback callback = null )
	{
		mShareCallback = callback;

		CallSocialShareAndroid(shareText, imagePath);
	}

	public void ShareDirect( string imagePath, string socialPlatform, string text, ShareCallback callback = null )
	{
		mShareCallback = callback;
		CallSocialShareDirectAndroid(imagePath, socialPlatform, text);
	}
	#region Platform Specific Code
	public void CallSocialShareAndroid(string text, string img)
	{
		AndroidJavaObject NativeShareObj = new AndroidJavaObject("RED.VALVIVEL.MatchO.androidnativeshare.AndroidNativeShare");
		if (NativeShareObj != null)
		{
			// Must name the object that carries this component, or the reply has nowhere to go.
			string gameObject = "Main";
			string methodName = "SocialSharingCallback";
			NativeShareObj.Call("doShare", text, img, gameObject, methodName);
			NativeShareObj.Dispose();
		} 
		else
		{
			if (mShareCallback != null)
			{
				mShareCallback(false, string.Empty);
				mShareCallback = null;
			}
		}
	}

	public void CallSocialShareDirectAndroid(string imagePath, string socialPlatform, string text)
	{
		AndroidJavaObject NativeShareObj = new AndroidJavaObject("RED.VALVIVEL.MatchO.androidnativeshare.AndroidNativeShare");
		if (NativeShareObj != null)
		{
			string gameObject = "Main";
			string methodName = "SocialSharingCallback";
			NativeShareObj.Call("doShareDirect", text, imagePath, socialPlatform, gameObject, methodName);
			NativeShareObj.Dispose();
		}
		else
		{
			if (mShareCallback != null)
			{
				mShareCallback(false, string.Empty);
				mShareCallback = null;
			}
		}
	}


	/// <summary>
	/// Called by name with the JSON reply, so it can stay private. It passes completed and
	/// activityType on, then clears the callback so it fires only once per share.
	/// </summary>
	private void SocialSharingCallback(string message)
	{
		ShareCallbackData jsonResult = JsonReader.Deserialize<ShareCallbackData>(message);
		if (mShareCallback != null)
		{
			mShareCallback(jsonResult.completed, jsonResult.activityType);
			mShareCallback = null;
		}
	}

	#endregion
}
