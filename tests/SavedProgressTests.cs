// Job 26: saved progress (PreviewLabs.PlayerPrefs) comes back after a restart: a new world over the same prefs folder, new managers.
using UnityEngine;
using UnityHost;
using Xunit;

public class SavedProgressTests : GameTest
{
	[Fact]
	public void ProgressComesBackAfterARestart()
	{
		string folder = Application.persistentDataPath;
		PlayerR player = StartManagers();
		GameR.modeManager.setSniperModeLevel(1, 4); // these three don't flush: the next write does (as in OverUI)
		GameR.modeManager.setBombBreakModeLevel(2, 3);
		GameR.modeManager.setHostageRescueModeLevel(0, 5);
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

		World.Reset(folder);
		player = StartManagers();

		Assert.Equal(4321, player.coins);
		Assert.True(GameR.weaponManager.GetWeapon(3).active);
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
	}
}
