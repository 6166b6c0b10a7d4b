/*
 * Checks that NativeShare passes a share to the Android plugin and routes the plugin's JSON reply,
 * sent to the Main object, to the caller's callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShareTests
{
	private readonly List<string> mReplies = new List<string>();

	/// <summary>
	/// Records each reply as its success flag and activity type, so tests can assert the order and
	/// count of replies.
	/// </summary>
	private void Callback(bool success, string socialActivity) => mReplies.Add(success + " " + socialActivity);

	private static void Reply(string json) => GameObject.Find("Main").SendMessage("SocialSharingCallback", json);

	[Fact]
	public void ShareAsksAndroidsShareSheetAndItsReplyReachesTheCallbackOnce()
	{
		Game main = Scene.Main;
		NativeShare.Instance.Share("3 stars!", "/sdcard/shot.png", "", "", Callback);
		Assert.EndsWith(".AndroidNativeShare.doShare(3 stars!, /sdcard/shot.png, Main, SocialSharingCallback)", AndroidJavaObject.Calls[^1]);

		Reply("{\"completed\":true,\"activityType\":\"chat\"}");
		// A duplicate reply adds nothing, so the callback fires only once.
		Reply("{\"completed\":true,\"activityType\":\"chat\"}");
		Assert.Equal(new[] { "True chat" }, mReplies);
	}

	[Fact]
	public void ShareDirectNamesThePlatformAndItsReplyReachesTheCallback()
	{
		Game main = Scene.Main;
		NativeShare.Instance.ShareDirect("/sdcard/shot.png", "photos", "3 stars!", Callback);
		// The Java call takes the text first, unlike the ShareDirect parameters.
		Assert.EndsWith(".AndroidNativeShare.doShareDirect(3 stars!, /sdcard/shot.png, photos, Main, SocialSharingCallback)", AndroidJavaObject.Calls[^1]);

		Reply("{\"completed\":false,\"activityType\":\"photos\"}");
		Assert.Equal(new[] { "False photos" }, mReplies);
	}

	[Fact]
	public void AReplyToAShareWithNoCallbackIsHarmless()
	{
		Game main = Scene.Main;
		NativeShare.Instance.Share("3 stars!", "/sdcard/shot.png", "");
		// The test passes as long as the reply raises no exception.
		Reply("{\"completed\":true,\"activityType\":\"chat\"}");
	}
}
