// The store's tabs, Play and the Back key; the map pick; defense; shop and settings.
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class StoreTests : GameTest
{
	const string Activity = "Android: com.unity3d.player.UnityPlayer.currentActivity.";
	readonly PlayerR player;
	readonly Store store;

	public StoreTests()
	{
		player = LoadMenuScene();
		store = Store.storeScript;
	}

	[Fact]
	public void TabsShowTheirPanelAndBackReturnsToTheMenu()
	{
		store.ShowStore(true, GameState.MAP);
		// panels[i] and states[i] belong to the tab named MenuScene.StoreTabs[i]. The loop runs
		// from SET down to MAP, so the first tap leaves the map tab that ShowStore opened, and the
		// last tap returns to it.
		GameObject[] panels = { store.map, store.weapon, store.shop, store.defense, store.set };
		GameState[] states = { GameState.MAP, GameState.WEAPON, GameState.SHOP, GameState.DEFENSE, GameState.SET };
		for (int i = 4; i >= 0; i--)
		{
			Tap(store.storeObj, MenuScene.StoreTabs[i]);
			Assert.Equal(states[i], GameR.gameState);
			// Only the tapped tab's panel may be active, and every other panel is checked to be
			// inactive.
			for (int j = 0; j < 5; j++) Assert.Equal(i == j, panels[j].activeSelf);
		}

		Tap(store.storeObj, "Back");

		Assert.False(store.storeObj.activeSelf);
		Assert.True(Menu.menuScript.menuObj.activeSelf);
		Assert.Equal(GameState.MENU, GameR.gameState);
	}

	[Fact]
	public void PlayLoadsTheMapSceneAtItsUnlockedLevelWhenNoneIsChosen()
	{
		// SetCurMapIndex(2) makes Play load map2. The level for map 2 is stored at sniper index 1,
		// so with no level chosen Play uses 3.
		World.RegisterScene(1, "map2", () => { });
		GameR.mapManager.SetCurMapIndex(2);
		GameR.modeManager.setSniperModeLevel(1, 3);
		store.ShowStore(true, GameState.WEAPON);

		Tap(store.storeObj, "Play");

		Assert.Equal(3, GangsterManagerS.curSelectLevel);
		// The loading panel shows as soon as Play is tapped, before the scene has finished
		// loading.
		Assert.True(store.loading.activeSelf);
		Assert.True(World.RunUntil(() => World.LoadedScene == "map2"));
	}

	[Fact]
	public void TaskAchvRateGame1AndFreeCoinsReachTheDeviceAndTheAds()
	{
		// The quests call carries the kill count, 9. The achievements call carries 7, the level at
		// index 3, rather than index 1's 4 or their sum.
		player.addKillCount(9);
		GameR.modeManager.setSniperModeLevel(3, 7);
		GameR.modeManager.setSniperModeLevel(1, 4);
		store.ShowStore(true, GameState.MAP);

		foreach (string name in new[] { "Task", "ACHV", "Rate", "Game1", "GetFreeCoins" }) Tap(store.storeObj, name);

		Assert.Contains(Activity + "showQuests(9)", World.Log);
		Assert.Contains(Activity + "ShowAchievementsRequested(7)", World.Log);
		Assert.Contains(Activity + "rate()", World.Log);
		Assert.Contains(Activity + "openDownload(com.example.gamethree)", World.Log);
		Assert.Contains("UnityAds.ShowRewordAds()", World.Log);
		Assert.True(store.map.activeSelf);
	}

	[Fact]
	public void TheBackKeyLeavesLevelsForTheStoreTheStoreForTheMenuAndTheMenuForGood()
	{
		store.ShowStore(true, GameState.MAP);
		Tap(store.map, "Map1");

		// Each Escape is handled by the screen that is open, so the three presses step back one
		// screen at a time, and only the last one asks to quit.
		World.PressKey(KeyCode.Escape);
		Assert.False(LevelS.levelScript.levelObj.activeSelf);
		Assert.True(store.map.activeSelf);
		Assert.Equal(GameState.MAP, GameR.gameState);

		World.PressKey(KeyCode.Escape);
		Assert.False(store.storeObj.activeSelf);
		Assert.True(Menu.menuScript.menuObj.activeSelf);
		Assert.False(World.QuitRequested);

		World.PressKey(KeyCode.Escape);
		Assert.True(World.QuitRequested);
	}

	[Fact]
	public void RankShowsTheMapsLeaderboardAndMapOpensItsLevels()
	{
		// The level at sniper index 2 shows in rankScores[2]. Rank3 sends that score with 3, and
		// Map2 sets curMapIndex to 2, so a mode-level index is one below its map number.
		GameR.modeManager.setSniperModeLevel(2, 6);
		store.ShowStore(true, GameState.MAP);
		Assert.Equal("6", store.rankScores[2].text);

		Tap(store.map, "Rank3");
		Tap(store.map, "Map2");

		Assert.Contains(Activity + "ShowLeaderboardsRequested(6, 3)", World.Log);
		Assert.Equal(2, GameR.mapManager.curMapIndex);
		Assert.True(LevelS.levelScript.levelObj.activeSelf);
		Assert.Equal("Desert", LevelS.levelScript.mapName.text);
		Assert.Equal(GameState.LEVEL, GameR.gameState);
	}

	[Fact]
	public void BuyMBuysTheChosenMedicalCountForItsPrice()
	{
		player.setCoins(1500);
		store.ShowStore(true, GameState.DEFENSE);
		// Each Add raises the count by one from 1, so two taps give 3 at 500 each, which is 1500.
		// Buying adds 3 to the stock of 1 for a total of 4, and spends every coin.
		Tap(store.defense, "Add");
		Tap(store.defense, "Add");
		Assert.Equal("1500", store.medicalPrice.text);

		Tap(store.defense, "BuyM");

		Assert.Equal(4, GameR.propManager.getMedical().getCount());
		Assert.Equal(0, player.coins);
		Assert.Equal("4", store.medical.text);
		// The success text is GameStringR.buySuccess with its $ replaced by the price.
		Assert.Equal(GameStringR.buySuccess.Replace("$", "1500"), Message);
	}

	[Fact]
	public void ReduceStopsAtOneAndBuyMWithTooFewCoinsBuysNothing()
	{
		player.setCoins(400);
		store.ShowStore(true, GameState.DEFENSE);
		Tap(store.defense, "Add");
		// From 2, three Reduce taps stop at 1 and go no lower, which leaves the price at 500.
		for (int i = 0; i < 3; i++) Tap(store.defense, "Reduce");
		Assert.Equal("1", store.medicalCount.text);
		Assert.Equal("500", store.medicalPrice.text);

		// 400 coins is below the 500 price, so the count and coins stay the same and noCoins is
		// shown.
		Tap(store.defense, "BuyM");

		Assert.Equal(1, GameR.propManager.getMedical().getCount());
		Assert.Equal(400, player.coins);
		Assert.Equal(GameStringR.noCoins, Message);
	}

	[Fact]
	public void UpgradeRaisesTheDefenseLevelForItsRisingPriceWhileTheCoinsLast()
	{
		player.setCoins(2000);
		store.ShowStore(true, GameState.DEFENSE);
		// Defense 1 costs 1500, which leaves 500 coins. Defense 2 costs 2000, more than that, so
		// the second tap changes nothing.
		Assert.Equal("Upgrade To Defense 1\r\nNeed 1500 Coins.", store.updateToNeed.text);

		Tap(store.defense, "Upgrade");
		Assert.Equal(1, player.deflevel);
		Assert.Equal(500, player.coins);
		Assert.Equal("Defense:1", store.defensePoint.text);
		Assert.Equal("Upgrade To Defense 2\r\nNeed 2000 Coins.", store.updateToNeed.text);

		Tap(store.defense, "Upgrade");
		Assert.Equal(1, player.deflevel);
		Assert.Equal(500, player.coins);
		Assert.Equal(GameStringR.noCoins, Message);
	}

	[Fact]
	public void ShopButtonsOfferTheRewardedVideo()
	{
		store.ShowStore(true, GameState.SHOP);

		Tap(store.shop, "CoinsButton");
		Tap(store.shop, "WatchAdButton");

		// Both buttons log the same ad call, so the number of matching lines is counted rather
		// than checked with Contains.
		Assert.Equal(2, World.Log.Count(l => l == "UnityAds.ShowRewordAds()"));
	}

	[Fact]
	public void TheSlidersSetSensitivityAndSmoothSpeed()
	{
		store.ShowStore(true, GameState.SET);
		// Opening the tab puts the sensitivity slider at 0.15. Moving it to 0.4 gives a
		// sensitivity of 1, and 0.65 on the other slider gives a smooth speed of 1.5, each shown
		// with two decimals.
		Assert.Equal(0.15f, store.sensitivity.value, 3);

		store.sensitivity.value = 0.4f;
		store.OnSSliderChange();
		store.smoothSpeedSlider.value = 0.65f;
		store.OnSSliderChange2();

		Assert.Equal(1f, GameR.sensitivityValue, 3);
		Assert.Equal("1.00", store.sensitivityV.text);
		Assert.Equal(1.5f, GameR.smoothSpeed, 3);
		Assert.Equal("1.50", store.smoothSpeedLabel.text);
	}
}
