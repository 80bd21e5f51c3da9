// Saved progress (PreviewLabs.PlayerPrefs) comes back after a restart: a new world over the same prefs folder, new managers.
// Also the in-game defense upgrade and the menu store's settings saved by Exit.
using UnityEngine;
using UnityHost;
using Xunit;

public class SavedProgressTests : GameSceneTest
{
	[Fact]
	public void ProgressComesBackAfterARestart()
	{
		// The folder is kept so that World.Reset reopens the same prefs.
		string folder = Application.persistentDataPath;
		PlayerR player = StartManagers();
		GameR.modeManager.setSniperModeLevel(1, 4); // these three don't flush: the next write does (as in OverUI)
		GameR.modeManager.setBombBreakModeLevel(2, 3);
		GameR.modeManager.setHostageRescueModeLevel(0, 5);
		// These writes cover the player, weapons, maps, stars, props, settings and zombie level,
		// and each one is checked after the restart.
		player.setCoins(4321);
		GameR.weaponManager.GetWeapon(3).setActive(true, false);
		GameR.weaponManager.GetWeapon(1).setClips(9, false);
		GameR.mapManager.GetMapByIndex(4).setActive(true);
		GameR.mapManager.GetMapByIndex(0).setMapRank(2, 3);
		GameR.modeManager.setStars(GameMode.BreakBomb, 1, 2, 2);
		GameR.propManager.getMedical().setCount(4, false);
		GameR.propManager.getCurSelectedArmor().setDamage(2, false);
		GameR.SetSensitivityValue(0.8f);
		GameR.SetSmoothSpeed(0.3f);
		GameR.modeManager.SetZombieModeLevel(12);
		player.setDefLevel(3);

		// World.Reset drops the scene's objects, and StartManagers builds new managers that can
		// only know what the prefs kept.
		World.Reset(folder);
		player = StartManagers();

		Assert.Equal(4321, player.coins);
		Assert.True(GameR.weaponManager.GetWeapon(3).active);
		// Weapon 4 was never activated, so a restart that switched every weapon on would fail
		// here.
		Assert.False(GameR.weaponManager.GetWeapon(4).active);
		Assert.Equal(9, GameR.weaponManager.GetWeapon(1).clips);
		Assert.Equal(4, GameR.modeManager.getSniperModeLevel(1));
		Assert.Equal(3, GameR.modeManager.getBombBreakModeLevel(2));
		Assert.Equal(5, GameR.modeManager.getHostageRescueModeLevel(0));
		Assert.True(GameR.mapManager.GetMapByIndex(4).active);
		Assert.Equal(3, GameR.mapManager.GetMapByIndex(0).getMapRank(2));
		Assert.Equal(2, GameR.modeManager.getStars(GameMode.BreakBomb, 1, 2));
		Assert.Equal(4, GameR.propManager.getMedical().getCount());
		Assert.Equal(2, GameR.propManager.getCurSelectedArmor().getDamage());
		Assert.Equal(0.8f, GameR.sensitivityValue);
		Assert.Equal(0.3f, GameR.smoothSpeed);
		Assert.Equal(12, GameR.modeManager.zombieModeLevel);
		// setDefLevel changes only deflevel, so it comes back as 3 while level stays 0.
		Assert.Equal(new[] { 3, 0 }, new[] { player.deflevel, player.level });
	}

	[Fact]
	public void TheDefenseUpgradeMadeInGameComesBack()
	{
		LoadGame();
		UpgradeUI up = UpgradeUI.upgradeUIScript;
		GameObject button = Find(up.upgradeUI, "Upgrade");
		// The button is held for 19 frames and then released. After OK and a restart, level is 1
		// and levelUpgrade is 0.12, checked to three decimals.
		player.setCoins(2000);
		up.ShowUpgrade(true);
		World.Hold(button);
		World.Run(19 * World.FrameTime);
		World.Release(button);
		Tap(up.upgradeUI, "OK");

		World.Reset(Application.persistentDataPath);
		player = StartManagers();

		Assert.Equal(1, player.level);
		Assert.Equal(0.12f, player.levelUpgrade, 3);
	}

	[Fact]
	public void TheMenuSettingsComeBackAfterExit()
	{
		LoadMenuScene();
		World.Run(5.1f);
		Store store = Store.storeScript;
		Tap(Menu.menuScript.menuObj, "Set");
		// Slider values are set directly and their change handlers are called by hand, as in
		// StoreTests, which gives 1 and 1.5. Back returns to the menu so that Exit can be tapped
		// there.
		store.sensitivity.value = 0.4f;
		store.OnSSliderChange();
		store.smoothSpeedSlider.value = 0.65f;
		store.OnSSliderChange2();
		Tap(store.storeObj, "Back");
		Tap(Menu.menuScript.menuObj, "Exit");

		World.Reset(Application.persistentDataPath);
		StartManagers();

		Assert.Equal(1f, GameR.sensitivityValue, 3);
		Assert.Equal(1.5f, GameR.smoothSpeed, 3);
	}
}
