// In the game scene: pause (PauseUI), HUD (QDT), defense upgrade (UpgradeUI), after a level (UpgradeTjUI),
// recommended weapon (TJWpUI).
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Covers the overlays in a loaded game scene: pause, the HUD signs and bars in QDT, the held
/// defense upgrade, the after-level panel with a recommended gun, and the recommended weapon
/// unlock. Tests tap named buttons or hold them with World.Hold and World.Release, move time on
/// with World.Run or single frames, and read Time.timeScale, GameR.gameState, player coins and
/// level, and the message shown.
/// </summary>
public class GameUiTests : GameSceneTest
{
	readonly QDT qdt;

	public GameUiTests()
	{
		LoadGame();
		qdt = QDT.qdt;
	}

	[Fact]
	public void PauseStopsTheGameAndResumeKeepsTheSliders()
	{
		PauseUI pause = PauseUI.pauseUIScript;
		Tap(PlayUI.playUIScript.playUI, "Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(GameState.PAUSE, GameR.gameState);
		Assert.Equal(0.15f, pause.sensitivity.value, 3);
		pause.sensitivity.value = 0.4f;
		pause.SensitivityChange();
		pause.smoothSpeedSlider.value = 0.15f;
		pause.SmoothSpeedChange();
		// Slider 0.4 reads as sensitivity 1.00 and smooth speed 0.15 as 0.50; Resume then saves a
		// sensitivity of 1.
		Assert.Equal("1.00", pause.sensitivityValue.text);
		Assert.Equal("0.50", pause.smoothSpeedLabel.text);
		Tap(pause.qPause, "More");
		Tap(pause.qPause, "GetFreeCoins");
		Assert.Contains("Adunion4Unity.MoreGame()", World.Log);
		Assert.Contains("UnityAds.ShowRewordAds()", World.Log);

		Tap(pause.qPause, "Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetFloat(GameR.sensitivityStr), 3);
	}

	[Fact]
	public void PauseExitLoadsTheMenu()
	{
		PauseUI pause = PauseUI.pauseUIScript;
		Tap(PlayUI.playUIScript.playUI, "Pause");
		Tap(pause.qPause, "Exit");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown(pause.slider));
		Tap(pause.qPause, "Resume");
		// Exit restores time scale 1 and shows the loading slider; a later Resume leaves the state
		// at PROGRESS while the menu loads.
		Assert.Equal(GameState.PROGRESS, GameR.gameState);
		NextScene("UI2");
		Assert.Equal(1, GameR.gameManager.ydcount);
	}

	[Fact]
	public void HudSignsShowThenHide()
	{
		qdt.ShowRounds("2/5");
		qdt.ShowWarning();
		qdt.ShowHeadShot();
		qdt.ShowCoins(10);
		Assert.True(Shown(qdt.rounds) && Shown(qdt.warning) && Shown(qdt.headShot) && Shown(qdt.coinsLabel));
		Assert.Equal("2/5", qdt.roundCount.text);
		Assert.Equal("+10 Coins", qdt.coinsLabel.text);
		Assert.Equal("warning", GameSound);
		World.Run(3.2f);
		// After 3.2 seconds the head-shot and coin signs are gone, but warning and rounds stay
		// until after 5.2 seconds.
		Assert.False(Shown(qdt.headShot) || Shown(qdt.coinsLabel));
		Assert.True(Shown(qdt.warning) && Shown(qdt.rounds));
		World.Run(2);
		Assert.False(Shown(qdt.warning) || Shown(qdt.rounds));
		qdt.ShowAddBlood();
		Assert.Equal("+HP", qdt.coinsLabel.text);
	}

	[Fact]
	public void EnemyBloodAndTheBlinkingWave()
	{
		player.playerManager.bSight = true;
		qdt.showEnemyBlood(0.5f);
		// bSight picks the bar: with it set the S bar is shown, otherwise the plain enemy bar,
		// which hides after about 2 seconds.
		Assert.True(Shown(qdt.enemyBloodS) && !Shown(qdt.enemyBlood));
		Assert.Equal(0.5f, qdt.enemyBloodS.value);
		player.playerManager.bSight = false;
		qdt.showEnemyBlood(0.3f);
		Assert.True(Shown(qdt.enemyBlood) && !Shown(qdt.enemyBloodS));
		World.Run(2.1f);
		Assert.False(Shown(qdt.enemyBlood));

		qdt.showWave("Wave 2");
		World.Run(0.34f);
		// The wave label changes color over time, green at 0.34 seconds and red 0.3 seconds later;
		// showWaveFinish hides it within 0.34 seconds.
		Assert.Equal(Color.green, qdt.wave.color);
		World.Run(0.3f);
		Assert.Equal(Color.red, qdt.wave.color);
		qdt.showWaveFinish();
		World.Run(0.34f);
		Assert.False(Shown(qdt.wave));
	}

	[Fact]
	public void BombAndHostageBarsFillThenBreakAndRescue()
	{
		Actor bomb = new GameObject("Bomb").AddComponent<Actor>(), hostage = new GameObject("Hostage").AddComponent<Actor>();
		qdt.ShowBreakBomb(true, bomb.transform);
		qdt.ShowRescueHostage(true, MenuScene.Obj("Rope", hostage.transform).transform);
		World.Run(1);
		// After 1 second the bomb bar is near 0.3; by 3.4 seconds both bars are hidden, the defuse
		// sound plays, and Breaked and Rescued have reached the bomb and the hostage.
		Assert.InRange(qdt.breakBombSlider.value, 0.25f, 0.35f);
		Assert.Empty(bomb.got);
		World.Run(2.4f);
		Assert.Equal("defuse", GameSound);
		Assert.False(Shown(qdt.breakBombSlider) || Shown(qdt.rescueHostageSlider));
		Assert.Contains("Breaked", bomb.got);
		Assert.Contains("Rescued", hostage.got);
		qdt.ShowBreakBomb(false, null);
		qdt.ShowRescueHostage(false, null);
	}

	[Fact]
	public void HeldUpgradeSpendsCoinsInStepsAndLevelsUpOkKeepsTheProgress()
	{
		UpgradeUI up = UpgradeUI.upgradeUIScript;
		GameObject button = Find(up.upgradeUI, "Upgrade");
		player.setCoins(2000);
		up.ShowUpgrade(true);
		World.Hold(button);
		World.Run(17 * World.FrameTime);
		Assert.Equal(1, player.level);
		// Seventeen held frames spend coins in steps up to the first level: 1500 of 2000 gone,
		// level 1, next need 2000.
		Assert.Equal(2000 - 1500, player.coins);
		Assert.Equal("2000", up.needCoins.text);
		Assert.Equal(GameStringR.upgradeSuccess.Replace("$", "1"), Message);
		Assert.Equal("upgrade", GameR.gameSoundRes.GetComponentsInChildren<AudioSource>()[1].clip.name);
		World.Run(2 * World.FrameTime);
		World.Release(button);
		World.Frame();
		// Coins spent after the level-up must equal the drop in needCoins: 500 minus (2000 minus
		// the shown need).
		Assert.Equal(500 - (2000 - int.Parse(up.needCoins.text)), player.coins);

		Tap(up.upgradeUI, "OK");
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
		Assert.True(Find(AESWComm.aeswComm, "3Nature").activeSelf);
		up.ShowUpgrade(true);
		// Reopening the panel shows the defense progress at 0.12.
		Assert.Equal(0.12f, up.defenseSlider.value, 3);

		player.setCoins(120);
		World.Hold(button);
		World.Frame();
		// With 120 coins one held frame spends them all, and the next frame reports noCoins.
		Assert.Equal(0, player.coins);
		World.Frame();
		Assert.Equal(GameStringR.noCoins, Message);
	}

	[Fact]
	public void AfterALevelTheRecommendedGunAndUpgradeShow()
	{
		UpgradeTjUI tj = UpgradeTjUI.upgradeTjUIScript;
		WeaponR gun = GameR.weaponManager.GetWeapon(3);
		GameR.modeManager.setCurMode(GameMode.ZombieMode);
		tj.ShowUpgradeTj(true);
		Assert.True(tj.upgradeObj.activeSelf);
		Assert.Equal(gun.name, tj.gunName.text);
		player.setCoins(90);
		World.Hold(Find(tj.upgradeObj, "Upgrade"));
		World.Frame();
		World.Release(Find(tj.upgradeObj, "Upgrade"));
		// One held frame with 90 coins spends all 90.
		Assert.Equal(0, player.coins);

		tj.UnlockWeaponCallback();
		Assert.Equal(3, player.curSelectedMainGun);
		Assert.Equal(GameStringR.unlockSuccessGunAndEquiped.Replace("$", gun.name), Message);
		Tap(tj.upgradeTjUI, "OK");
		// The callback equips weapon 3 as main gun and names it in the message; OK leaves
		// levelUpgrade at 0.06.
		Assert.Equal(0.06f, player.levelUpgrade, 3);
		Assert.False(tj.upgradeTjUI.activeSelf);
	}

	[Fact]
	public void WithNothingToShowItClosesOrFromTheMapLoadsIt()
	{
		UpgradeTjUI tj = UpgradeTjUI.upgradeTjUIScript;
		foreach (int i in WeaponManagerR.mainGunIndex) GameR.weaponManager.GetWeapon(i).setActive(true, false);
		tj.ShowUpgradeTj(true);
		// With every main gun owned the panel closes at once in GAMEPLAY; from the MAP state it
		// starts loading map1 instead.
		Assert.False(tj.upgradeTjUI.activeSelf);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
		GameR.SetGameState(GameState.MAP);
		tj.ShowUpgradeTj(true);
		Assert.True(Shown(ProgressUI.progressUIScript.slider));
		NextScene("map1");
	}

	[Fact]
	public void RecommendedWeaponUnlockBuysEquipsAndPlays()
	{
		TJWpUI wp = TJWpUI.tJWpUIScript;
		WeaponR gun = GameR.weaponManager.GetWeapon(3);
		player.setCoins(100);
		wp.ShowRecommandWp(3);
		Assert.Equal(gun.price + GameStringR.coins, wp.price.text);
		Assert.Equal(new[] { 100, 100 }, new[] { wp.gunSprite.width, wp.gunSprite.height });
		Tap(wp.tJWpUI, "Unlock");
		Assert.Equal(GameStringR.noCoins, Message);
		Assert.False(gun.active);

		player.setCoins(gun.price + 5);
		Tap(wp.tJWpUI, "Unlock");
		Assert.True(gun.active);
		Assert.Equal(5, player.coins);
		// Unlocking with the price plus 5 coins leaves 5, selects gun 3 and returns to GAMEPLAY;
		// OK on weapon 4 closes the panel without buying it.
		Assert.Equal(3, player.curSelectedGun);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);

		wp.ShowRecommandWp(4);
		Tap(wp.tJWpUI, "OK");
		Assert.False(wp.tJWpUI.activeSelf || GameR.weaponManager.GetWeapon(4).active);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
	}
}
