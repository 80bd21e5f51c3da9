// The Fps1 menu (MenuFps1.OnClick), store (StoreFps1.OnClick) and level info (LevelInfoFps1).
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;
using B = NumericalBreakBombModeManager;
using H = NumericalHostageRescueModeManager;

/// <summary>
/// Drives the Fps1 menu and store by tapping named child objects, then checks which screens, tabs
/// and level cells are active, GameR.gameState, player coins and weapons, the mode and map
/// managers, PlayerPrefs and the World.Log entries for ads and Android calls. The constructor
/// starts the managers and loads the Fps1 scene, then keeps the static menu, store and level info
/// scripts that the scene sets up. Helpers read the level grid: Level finds a cell under
/// store.level, Bg tells chosen, open and locked cells apart by their green value, and Stars counts
/// the active stars.
/// </summary>
public class Fps1Tests : GameTest
{
	const string Android = Fps1DialogTests.Android;
	/// <summary>
	/// Compared exactly, so they must match the colors the store gives a selected, unlocked or
	/// locked level cell.
	/// </summary>
	const float Chosen = 0.7490196f, Open = 1f, Locked = 0.21960784f;
	readonly PlayerR player;
	readonly MenuFps1 menu;
	readonly StoreFps1 store;
	readonly LevelInfoFps1 info;

	public Fps1Tests()
	{
		player = StartManagers();
		Fps1Scene.Load();
		menu = MenuFps1.menuScript;
		store = StoreFps1.storeScript;
		info = LevelInfoFps1.levelInfoFps1;
	}

	GameObject Level(int n, string part) { return Find(store.level, "Level" + n + "/" + part); }

	/// <summary>
	/// Number label of the first cell, which shows which page of levels is open.
	/// </summary>
	string Num1 { get { return Level(1, "Num1").GetComponent<UILabel>().text; } }

	// The green of a level's background: chosen, open or locked.
	float Bg(int n) { return Level(n, "Background").GetComponent<UISprite>().color.g; }

	float[] Bgs() { return new[] { Bg(1), Bg(2), Bg(3), Bg(4) }; }

	/// <summary>
	/// Counts how many of the objects Stars1 to Stars3 are active for the cell.
	/// </summary>
	int Stars(int n) { return Enumerable.Range(1, 3).Count(i => Level(n, "Stars" + i).activeSelf); }

	void OpenMode(string mode)
	{
		Tap(menu.menuFps1, "PlayBtn");
		Tap(store.mapFps1, mode);
	}

	[Fact]
	public void MenuOpensTheStoreScreensAndStoreExitReturns()
	{
		// Each menu button opens the store on its own screen and state; ExitBtn must bring back
		// the menu and MENU every time, because the loop keeps reusing the same store.
		var screens = new[] { ("PlayBtn", store.mapFps1, GameState.STORE2), ("ShopBtn", store.shopFps1, GameState.SHOP), ("SettingBtn", store.setFps1, GameState.STORE3) };
		foreach (var (button, screen, state) in screens)
		{
			Tap(menu.menuFps1, button);
			Assert.False(menu.menuFps1.activeSelf);
			Assert.True(screen.activeInHierarchy);
			Assert.Equal(state, GameR.gameState);

			Tap(store.storeFps1, "ExitBtn");
			Assert.True(menu.menuFps1.activeSelf);
			Assert.False(store.storeFps1.activeSelf);
			Assert.Equal(GameState.MENU, GameR.gameState);
		}
	}

	[Fact]
	public void MenuMoreShareRateExitReachAdsAndDevice()
	{
		foreach (string button in new[] { "MoreBtn", "ShareBtn", "RateBtn", "ExitBtn" }) Tap(menu.menuFps1, button);

		Assert.Contains("Adunion4Unity.MoreGame()", World.Log);
		Assert.Contains(Android + "ShareAPP()", World.Log);
		Assert.Contains(Android + "rate()", World.Log);
		Assert.Contains("+++showaddads", World.Log);
		// ExitBtn logs the add-ads call at once, but openExitDialog appears only after a second of
		// run time.
		Assert.DoesNotContain(Android + "openExitDialog()", World.Log);
		World.Run(1);
		Assert.Contains(Android + "openExitDialog()", World.Log);
	}

	[Fact]
	public void TabsShowTheirScreenAndFreeCoins()
	{
		GameObject[] screens = { store.mapFps1, store.wpFps1, store.shopFps1, store.rankFps1, store.setFps1 };
		Tap(menu.menuFps1, "ShopBtn");
		// Each tab is paired with the index of the screen and the selected-tab marker that must be
		// the only active ones; CoinsBtn and ShopBtn both lead to the shop.
		foreach (var (tab, mark) in new[] { ("LevelBtn", 0), ("weaponBtn", 1), ("rankBtn", 3), ("SettingBtn", 4), ("CoinsBtn", 2), ("ShopBtn", 2) })
		{
			Tap(store.storeFps1, tab);
			Assert.Equal(new[] { screens[mark] }, screens.Where(s => s.activeSelf));
			Assert.Equal(new[] { store.selectedTab[mark] }, store.selectedTab.Where(t => t.gameObject.activeSelf));
		}
		Assert.False(store.wVFreeCoinsBtn.activeSelf); // shown when Chartboost has a video, never here
		Tap(store.shopFps1, "FreeCoinsBtn");
		Assert.Contains("TapjoyAds.ShowOffer()", World.Log);
		store.wVFreeCoinsBtn.SetActive(true);
		Tap(store.shopFps1, "WVFreeCoinsBtn");
		Assert.Contains("Chartboost.showRewardedVideo(Default)", World.Log);
	}

	[Fact]
	public void WeaponBoughtEquippedGivenClips()
	{
		player.setCoins(50000);
		Tap(menu.menuFps1, "ShopBtn");
		Tap(store.storeFps1, "weaponBtn");
		Tap(store.wpFps1, "WeaponW4");
		WeaponR wp = GameR.weaponManager.GetWeapon(3);
		Assert.Equal("" + wp.price, store.price.text);

		// With enough coins, buying weapon index 3 activates it, makes it the main gun and shows
		// the equip mark.
		Tap(store.wpFps1, "BuyBtn");
		Assert.True(wp.active);
		Assert.Equal(3, player.curSelectedMainGun);
		Assert.True(store.equip.activeSelf);
		Assert.Equal(50000 - wp.price, player.coins);

		int clips = wp.clips;
		Tap(store.wpFps1, "BuyClipBtn");
		// One clip purchase adds 5 clips and charges 5 times clipPrice.
		Assert.Equal(clips + 5, wp.clips);
		Assert.Equal(50000 - wp.price - 5 * wp.clipPrice, player.coins);

		Tap(store.wpFps1, "WeaponW3");
		Tap(store.wpFps1, "EquipBtn");
		Assert.Equal(2, player.curSelectedSubGun);
		Assert.True(store.equip.activeSelf);
	}

	[Fact]
	public void WeaponTooFewCoinsOrLockedForClips()
	{
		player.setCoins(100);
		store.ShowWp();
		Tap(store.wpFps1, "WeaponW4");
		Tap(store.wpFps1, "BuyBtn");
		Assert.False(GameR.weaponManager.GetWeapon(3).active);
		// With 100 coins the purchase fails with noCoins, and the clip button stays hidden for an
		// unowned weapon.
		Assert.Equal(GameStringR.noCoins, Message);
		Assert.False(store.buyClipBtn.activeSelf);

		store.buyClipBtn.SetActive(true); // its own guard, were the button shown
		Tap(store.wpFps1, "BuyClipBtn");
		// Even with the button forced on, an unowned weapon gets cantBuyBullet and no coins are
		// taken.
		Assert.Equal(GameStringR.cantBuyBullet, Message);
		Assert.Equal(100, player.coins);
	}

	[Fact]
	public void LockedMapPricedBoughtThenChosen()
	{
		player.setCoins(100);
		Tap(menu.menuFps1, "PlayBtn");
		MapR map5 = GameR.mapManager.GetMapByIndex(4);
		Transform lockCoin = store.maps[4].parent.FindChild("lock COIN");
		Assert.True(lockCoin.gameObject.activeSelf);
		Assert.Equal("" + map5.price, lockCoin.FindChild("Result").GetComponent<UILabel>().text);

		Tap(store.mapFps1, "mission05");
		Assert.False(map5.active);
		// curMapIndex counts from 1 here: it stays 1 after the failed purchase, becomes 5 for
		// mission05 and 4 for mission04, while GetMapByIndex takes 4 for the same fifth map.
		Assert.Equal(1, GameR.mapManager.curMapIndex);
		Assert.Equal(GameStringR.noCoins, Message);

		player.setCoins(30000);
		Tap(store.mapFps1, "mission05");
		Assert.True(map5.active);
		Assert.Equal(30000 - map5.price, player.coins);
		Assert.Equal(5, GameR.mapManager.curMapIndex);
		Assert.False(lockCoin.gameObject.activeSelf);

		Tap(store.mapFps1, "mission04");
		Assert.Equal(4, GameR.mapManager.curMapIndex);
		Assert.Equal(new[] { store.maps[3] }, store.maps.Where(m => m.gameObject.activeSelf));
	}

	[Fact]
	public void ModesShowTheirLevelsStarsChosenOneAndPages()
	{
		// Break-bomb progress on map 0 reaches level 3, with 2 stars on level 1 and 3 on level 2;
		// the grid then shows levels 1 and 2 open with their stars, level 3 chosen and level 4
		// locked.
		GameR.modeManager.setBombBreakModeLevel(0, 3);
		GameR.modeManager.setStars(GameMode.BreakBomb, 0, 1, 2);
		GameR.modeManager.setStars(GameMode.BreakBomb, 0, 2, 3);
		OpenMode("02BreakBombBtn");
		Assert.Equal(new[] { store.selectModes[1] }, store.selectModes.Where(m => m.gameObject.activeSelf));
		Assert.Equal("CHOOSE LEVEL", store.modeDesc.text);
		Assert.True(store.level.gameObject.activeSelf);
		Assert.False(store.gangsterAndAiSet.gameObject.activeSelf);
		Assert.Equal(new[] { 2, 3, 0, 0 }, new[] { Stars(1), Stars(2), Stars(3), Stars(4) });
		Assert.Equal(new[] { Open, Open, Chosen, Locked }, Bgs());
		Assert.Equal(3, BreakBombModeManager.curSelectLevel);

		Tap(store.level, "Level1");
		// Tapping Level5 changes nothing, so the chosen level stays 1.
		Tap(store.level, "Level5");
		Assert.Equal(1, BreakBombModeManager.curSelectLevel);
		Assert.Equal(new[] { Chosen, Open, Open, Locked }, Bgs());

		GameR.modeManager.setHostageRescueModeLevel(0, 12);
		Tap(store.mapFps1, "03RescueHostageBtn");
		Assert.True(store.selectModes[2].gameObject.activeSelf);
		// On the first page PreBtn stays there.
		Tap(store.lr, "PreBtn");
		Assert.Equal("1", Num1);

		Tap(store.lr, "NextBtn");
		// With hostage progress at 12, NextBtn opens the page that starts at 10: levels 10 and 11
		// are open, 12 is chosen and 13 is locked, and Level2 on this page selects 11.
		Assert.Equal("10", Num1);
		Assert.Equal(new[] { Open, Open, Chosen, Locked }, Bgs());
		Tap(store.level, "Level2");
		Assert.Equal(11, HostageRescueModeManager.curSelectLevel);

		Tap(store.lr, "PreBtn");
		Assert.Equal("1", Num1);
	}

	[Fact]
	public void CompetitiveEnemiesNotBelowTwoAndAi()
	{
		OpenMode("01CompetitiveBtn");
		Assert.True(store.selectModes[0].gameObject.activeSelf);
		Assert.Equal("SET COUNT AND AI", store.modeDesc.text);
		Assert.True(store.gangsterAndAiSet.gameObject.activeSelf);
		Assert.False(store.level.gameObject.activeSelf);
		// Competitive mode shows the count and AI panel instead of the level grid, starting at 4
		// enemies and AI 0.5.
		Assert.Equal("4", store.eCount.text);
		Assert.Equal(0.5f, store.eAiSlider.value);

		Tap(store.gangsterAndAiSet, "Add");
		Assert.Equal("5", store.eCount.text);
		// Starting from 5, five Reduce taps would reach 0, but the count stops at 2.
		for (int i = 0; i < 5; i++) Tap(store.gangsterAndAiSet, "Reduce");
		Assert.Equal(2, GangsterQModeManager.eCount);

		store.eAiSlider.value = 0.8f;
		store.AiSliderChange();
		// Slider value 0.8 becomes an ai of 80.
		Assert.Equal(80, GangsterQModeManager.ai);
	}

	[Fact]
	public void UpgradeBuysTypedDefense()
	{
		player.setCoins(1000);
		Tap(menu.menuFps1, "SettingBtn");
		float defense = player.defense;
		store.input.text = "600";
		Tap(store.setFps1, "Upgrade");
		// Upgrade spends the typed amount: 600 coins buy 600 defense and leave 400 of 1000, and a
		// second 600 is refused with defense unchanged.
		Assert.Equal(defense + 600, player.defense);
		Assert.Equal(400, player.coins);
		Assert.Equal("Defense:" + player.defense, store.defense.text);

		Tap(store.setFps1, "Upgrade");
		Assert.Equal(GameStringR.noCoins, Message);
		Assert.Equal(defense + 600, player.defense);
	}

	[Fact]
	public void RankShowsBestAndReachesLeaderboards()
	{
		GameR.modeManager.setBombBreakModeLevel(1, 3);
		GameR.modeManager.setHostageRescueModeLevel(2, 6);
		PreviewLabs.PlayerPrefs.SetInt("P.CWinMap2", 10);
		Tap(menu.menuFps1, "ShopBtn");
		Tap(store.storeFps1, "rankBtn");
		Assert.Equal(new[] { "3", "10", "6" }, new[] { store.levelModes[1].text, store.customModes[1].text, store.hostageModes[2].text });

		Tap(store.rankFps1, "Map2/Map1Mode1");
		Tap(store.rankFps1, "Map2/Map1Mode2");
		Tap(store.rankFps1, "Map3/Map1Mode3");
		Tap(store.storeFps1, "ACBtn");
		// Each rank cell asks for a leaderboard with its stored best and a board number, giving
		// the pairs (3, 2), (10, 6) and (6, 11); ACBtn asks for achievements with 6.
		Assert.Contains(Android + "ShowLeaderboardsRequested(3, 2)", World.Log);
		Assert.Contains(Android + "ShowLeaderboardsRequested(10, 6)", World.Log);
		Assert.Contains(Android + "ShowLeaderboardsRequested(6, 11)", World.Log);
		Assert.Contains(Android + "ShowAchievementsRequested(6)", World.Log);
	}

	[Fact]
	public void SlidersSavedAndPlayLoadsTheMap()
	{
		// Scene index 3 is registered under the name map3 with an empty loader, so Play on
		// mission03 has a scene to load.
		World.RegisterScene(3, "map3", () => { });
		Tap(menu.menuFps1, "SettingBtn");
		store.sensitivity.value = 0.4f;
		store.SensitivityChange();
		store.smoothSpeedSlider.value = 0.9f;
		store.SmoothSpeedChange();
		// Slider value 0.4 reads as sensitivity 1.00; the saved values checked below are 1 for it
		// and 2 for smooth speed 0.9.
		Assert.Equal("Adjust Sensitivity:1.00", store.sensitivityValue.text);

		Tap(store.storeFps1, "LevelBtn");
		Tap(store.mapFps1, "01CompetitiveBtn");
		Tap(store.mapFps1, "mission03");
		Tap(store.storeFps1, "PlayBtn");
		Assert.Equal(GameState.PROGRESS, GameR.gameState);
		Assert.True(store.slider.gameObject.activeSelf);
		Tap(store.storeFps1, "LevelBtn");
		// Once loading has started, LevelBtn no longer changes the state.
		Assert.Equal(GameState.PROGRESS, GameR.gameState);
		Assert.Equal(1f, PreviewLabs.PlayerPrefs.GetFloat(GameR.sensitivityStr), 3);
		Assert.Equal(2f, PreviewLabs.PlayerPrefs.GetFloat(GameR.smoothSpeedStr), 3);

		UISlider slider = store.slider;
		Assert.True(World.RunUntil(() => World.LoadedScene == "map3"));
		Assert.Equal(1f, slider.value);
	}

	[Fact]
	public void HostagePlayShowsLevelInfoTasks()
	{
		GameR.modeManager.setHostageRescueModeLevel(0, 6);
		OpenMode("03RescueHostageBtn");
		Tap(store.storeFps1, "PlayBtn");
		Assert.True(info.levelInfo.activeSelf);
		Assert.Equal(GameState.LEVELINFO, GameR.gameState);
		// In hostage mode, Play opens the level info panel, whose tasks come from the mode
		// manager's per-level count functions.
		Assert.Equal("Rescue Hostages:" + H.getNeedRescueHostageCount(6), info.task.text);
		Assert.Equal("Kill Gangsters:" + H.getGangstersCount(6), info.task2.text);

		GameR.modeManager.setCurMode(GameMode.BreakBomb);
		BreakBombModeManager.curSelectLevel = 4;
		// ShowLevelInfo(true) builds the tasks for the current mode, here break-bomb level 4.
		info.ShowLevelInfo(true);
		Assert.Equal("Defuse Bombs:" + B.getNeedBreakBombCount(4), info.task.text);
		Assert.Equal("Kill Gangsters:" + B.getGangstersCount(4), info.task2.text);
	}

	[Fact]
	public void LevelInfoCloseAndPlay()
	{
		World.RegisterScene(2, "map1", () => { });
		GameR.modeManager.setHostageRescueModeLevel(0, 3);
		OpenMode("03RescueHostageBtn");
		Tap(store.level, "Level2");
		Tap(store.storeFps1, "PlayBtn");
		Tap(info.levelInfo, "CloseBtn");
		Assert.False(info.levelInfo.activeSelf);
		Assert.Equal(2, HostageRescueModeManager.curSelectLevel);
		// Closing level info keeps level 2 chosen and highlighted; Play in the panel then starts
		// loading map1.
		Assert.Equal(Chosen, Bg(2));

		Tap(store.storeFps1, "PlayBtn");
		Tap(info.levelInfo, "PlayBtn");
		Assert.Equal(GameState.PROGRESS, GameR.gameState);
		Assert.True(info.slider.gameObject.activeSelf);
		Assert.True(World.RunUntil(() => World.LoadedScene == "map1"));
	}
}
