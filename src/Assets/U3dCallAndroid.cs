/*
 * Static bridge from Unity to Android: most methods fetch the current activity through UnityPlayer
 * and call a Java method on it by name, passing any arguments as an object array. ShowMoreGames
 * goes through Adunion4Unity instead.
 */
using UnityEngine;
using System;


public class U3dCallAndroid {

	public static GameObject payObj;

	public static string payRetMethod;

	public static bool bOK = true;
	
	public static string extraData = string.Empty;

	/// <summary>
	/// Compares the running package name to a fixed name. Calling Equals on the literal means a
	/// null package name yields false rather than throwing.
	/// </summary>
	public static bool IsOfficialPackage() {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		string packageName = activity.Call<string>("getPackageName", new object[0]);
		return "com.counterstrike.sniper.freeshootinggame".Equals(packageName);
	}
	
	public static void ShowMoreGames() {
		Adunion4Unity.Instance.MoreGame();
	}
	
	/// <summary>
	/// rateGame calls the activity's rate method, while showRateGame calls showRate; these are
	/// separate Java entry points.
	/// </summary>
	public static void rateGame() {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("rate");
	}
	
	public static void showRateGame() {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("showRate");
	}
	
	public static void ShareOther() {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("ShareAPP");
	}

	public static void OpenExitDialog()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("openExitDialog");
	}
	
	public static void OpenDownload(string pName) {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// A string[] is stored in an object[] by array covariance, so the name reaches
		// openDownload as one string argument.
		object[] objArray = new string[] {pName};
		activity.Call("openDownload", objArray);
	}
	
	public static void ShowLeaderboardsRequested(int maxlevel, int type) {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// The ints are boxed and sent as two int parameters, so the Java method must take them in
		// this order.
		object[] objArray = new object[] {maxlevel, type};
		activity.Call("ShowLeaderboardsRequested", objArray);
	}
	
	public static void ShowAchievementsRequested(int maxlevel) {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		object[] objArray = new object[] {maxlevel};
		activity.Call("ShowAchievementsRequested", objArray);
	}
	
	/// <summary>
	/// killcount is a string, so showQuests receives a Java string, not a number.
	/// </summary>
	public static void showQuests(string killcount) {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		object[] objArray = new object[] {killcount};
		activity.Call("showQuests", objArray);
	}
}
