// The menu (Menu.MenuBtnResponse), shown once the loading screen is gone.
using PreviewLabs;
using UnityEngine;
using UnityHost;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// World.Log records calls into the Android activity under this prefix, and the asserts append
	/// the method name and its arguments.
	/// </summary>
	const string Activity = "Android: com.unity3d.player.UnityPlayer.currentActivity.";
	readonly Menu menu;

	public MenuTests()
	{
		LoadMenuScene();
		World.Run(5.1f);
		menu = Menu.menuScript;
	}

	[Fact]
	public void PlayOpensTheStoreOnItsMapTab()
	{
		Tap(menu.menuObj, "Play");

		Assert.False(menu.menuObj.activeSelf);
		Assert.True(Store.storeScript.map.activeSelf);
		Assert.Equal(GameState.MAP, GameR.gameState);
	}

	[Fact]
	public void SetOpensTheSettingsTab()
	{
		Tap(menu.menuObj, "Set");

		Assert.False(menu.menuObj.activeSelf);
		Assert.True(Store.storeScript.set.activeSelf);
		Assert.Equal(GameState.SET, GameR.gameState);
	}

	[Fact]
	public void RateShareGame1MoreAndFreeCoinsReachTheDeviceAndTheAds()
	{
		// Every button is tapped before the log is checked, so the asserts don't depend on the
		// order of entries. None of these buttons leaves the menu.
		foreach (string name in new[] { "Rate", "Share", "Game1", "More", "GetFreeCoins" }) Tap(menu.menuObj, name);

		Assert.Contains(Activity + "rate()", World.Log);
		Assert.Contains(Activity + "ShareAPP()", World.Log);
		Assert.Contains(Activity + "openDownload(com.example.gamethree)", World.Log);
		Assert.Contains("Adunion4Unity.MoreGame()", World.Log);
		Assert.Contains("UnityAds.ShowRewordAds()", World.Log);
		Assert.True(menu.menuObj.activeSelf);
	}

	[Fact]
	public void ExitSavesThePrefsAndQuits()
	{
		// The pref is read back only after World.Reset over the same persistentDataPath, so it
		// survives only if Exit saved the prefs.
		PlayerPrefs.SetInt("probe", 7);

		Tap(menu.menuObj, "Exit");

		Assert.True(World.QuitRequested);
		// Exit must log no errors while it saves and quits.
		Assert.Empty(World.Errors);
		World.Reset(Application.persistentDataPath);
		Assert.Equal(7, PlayerPrefs.GetInt("probe"));
	}
}
