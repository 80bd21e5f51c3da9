// The game over screen (OverUI.ShowGameOver, ShowQOver, ResponseQOverBtn).
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Tests the game over screen through Over, which sets the mode and the win flag and calls
/// ShowGameOver with a reason, then reads OverUI widgets, level progress in GameR.modeManager, prop
/// wear, stars and kill totals. Runs of about 1.1 seconds let the qOver panel appear before its
/// buttons are tapped. Several game overs run in one scene, so each check builds on the state the
/// previous call left.
/// </summary>
public class GameOverTests : GameSceneTest
{
	public GameOverTests() { LoadGame(); }

	OverUI over { get { return OverUI.overUIScript; } }

	void Over(GameMode mode, bool win, int reason = 0)
	{
		GameR.modeManager.setCurMode(mode);
		GameR.gameManager.SetbWin(win);
		over.ShowGameOver(reason);
	}

	[Fact]
	public void AWinUnlocksTheNextLevelOfItsModeOnly()
	{
		GameR.modeManager.setSniperModeLevel(1, 3);
		Over(GameMode.SniperMode, true);
		Assert.Equal(2, GameR.modeManager.getSniperModeLevel(0));
		Assert.True(over.nextLevelBtn.activeSelf);
		Assert.Equal("L1", over.level.text);
		// After SetCurMapIndex(2), progress is read back through getSniperModeLevel(1), so map
		// index 2 is the second slot.
		GameR.mapManager.SetCurMapIndex(2);
		Over(GameMode.SniperMode, true);
		Assert.Equal(3, GameR.modeManager.getSniperModeLevel(1));

		BreakBombModeManager.curSelectLevel = HostageRescueModeManager.curSelectLevel = 1;
		Over(GameMode.BreakBomb, true);
		Assert.Equal(2, GameR.modeManager.getBombBreakModeLevel(1));
		Over(GameMode.HostageRescue, true);
		Assert.Equal(2, GameR.modeManager.getHostageRescueModeLevel(1));
		ZombieQModeManager.curSelectLevel = 4;
		Over(GameMode.ZombieMode, true);
		Assert.Equal(5, GameR.modeManager.zombieModeLevel);
		Over(GameMode.CompetitiveMode, true);
		// Competitive mode shows no next level button and leaves sniper progress as it was.
		Assert.False(over.nextLevelBtn.activeSelf);
		Assert.Equal(3, GameR.modeManager.getSniperModeLevel(1));
	}

	[Fact]
	public void FailAndTimeUpUnlockNothing()
	{
		Over(GameMode.SniperMode, false, 1);
		Assert.Equal("TIME UP", over.result.text);
		// Reason 1 shows TIME UP in red; a loss with reason 0 shows YOU FAIL in gray.
		Assert.Equal(Color.red, over.result.color);
		Over(GameMode.SniperMode, false);
		Assert.Equal("YOU FAIL", over.result.text);
		Assert.Equal(Color.gray, over.result.color);
		Assert.False(over.nextLevelBtn.activeSelf);
		World.Run(1.1f);
		Assert.True(over.qOver.activeSelf);
		Assert.False(over.starBg.activeSelf);
		Assert.False(PlayUI.playUIScript.playUI.activeSelf);
		Assert.Equal("lost", GameSound);
		Assert.Equal(1, GangsterManagerS.curSelectLevel);
		Assert.Equal(1, GameR.modeManager.getSniperModeLevel(0));
	}

	[Fact]
	public void ArmorAndGlovesWearOneGameAtATime()
	{
		PropR armor = GameR.propManager.getCurSelectedArmor(), gloves = GameR.propManager.getCurSelectedGloves();
		armor.setCount(2, false);
		armor.setDamage(1, false);
		Over(GameMode.SniperMode, false);
		// Each game over uses up one armor and resets its damage, so count 2 and damage 1 become 1
		// and 0. Gloves at count 1 keep that count while damage falls from 5 to 4, and a new
		// PropManagerR reads the 4 back.
		Assert.Equal(new[] { 1, 0 }, new[] { armor.getCount(), armor.getDamage() });
		Assert.Equal(new[] { 0, 5 }, new[] { gloves.getCount(), gloves.getDamage() });
		gloves.setCount(1, false);
		Over(GameMode.SniperMode, true);
		Assert.Equal(new[] { 1, 4 }, new[] { gloves.getCount(), gloves.getDamage() });
		Assert.Equal(4, new PropManagerR().getCurSelectedGloves().getDamage());
	}

	[Fact]
	public void StarsFollowTheHitRateAndTheBestIsKept()
	{
		// Out of 10 shots, 3 hits earn 1 star, 8 earn 3 and 6 earn 2; the stored value keeps the
		// best, so it stays 3 after the later 2. Each win on level 1 moves curSelectLevel to 2,
		// and the loop sets it back to 1.
		foreach (var (hits, stars, kept) in new[] { (3, 1, 1), (8, 3, 3), (6, 2, 3) })
		{
			player.shootCount = 10;
			player.shoothited = hits;
			BreakBombModeManager.curSelectLevel = 1;
			Over(GameMode.BreakBomb, true);
			World.Run(4.5f);
			Assert.Equal(stars, over.stars.Count(s => s.activeSelf));
			Assert.Equal(kept, GameR.modeManager.getStars(GameMode.BreakBomb, 0, 1));
			Assert.Equal(2, BreakBombModeManager.curSelectLevel);
		}
	}

	[Fact]
	public void ItsButtons()
	{
		Over(GameMode.SniperMode, true);
		World.Run(1.1f);
		player.blood = 3;
		Tap(over.qOver, "NextLevelBtn");
		NextScene("map1");
		World.Frame();
		Assert.Equal(2, GangsterManagerS.curSelectLevel);
		Assert.All(Gangsters(), g => Assert.Equal(110, g.transform.position.x));
		// Blood set to 3 is back to 100 once the next level starts at level 2.
		Assert.Equal(100, player.blood);

		Over(GameMode.SniperMode, true);
		World.Run(1.1f);
		Tap(over.qOver, "RestartBtn");
		NextScene("map1");
		Assert.Equal(2, GangsterManagerS.curSelectLevel);
		ZombieQModeManager.curSelectLevel = 3;
		Over(GameMode.ZombieMode, true);
		World.Run(1.1f);
		Tap(over.qOver, "RestartBtn");
		// Restart in zombie mode keeps the selected level at 3.
		Assert.Equal(3, ZombieQModeManager.curSelectLevel);
		NextScene("map1");

		Over(GameMode.SniperMode, false);
		World.Run(1.1f);
		foreach (string b in new[] { "RateBtn", "ShareBtn", "RankBtn", "MoreBtn", "GetFreeCoins", "MenuBtn", "RateBtn" }) Tap(over.qOver, b);
		foreach (string call in new[] { "rate()", "ShareAPP()", "ShowLeaderboardsRequested(3, 1)" })
			Assert.Single(World.Log, "Android: com.unity3d.player.UnityPlayer.currentActivity." + call);
		Assert.Contains("Adunion4Unity.MoreGame()", World.Log);
		Assert.Contains("UnityAds.ShowRewordAds()", World.Log);
		Assert.Equal(GameState.PROGRESS, GameR.gameState);
		Assert.True(over.slider.gameObject.activeSelf);
		NextScene("UI2");
		// ydcount reads 1 once the menu scene has loaded.
		Assert.Equal(1, GameR.gameManager.ydcount);
	}

	[Fact]
	public void KillsCountForThePlayedModeAndTheEliteBestIsKept()
	{
		GangsterManagerS.gCountKilled_DefaultMode = 4;
		foreach (int kills in new[] { 10, 5 })
		{
			EliteQModeManager.killedCount = kills;
			Over(GameMode.EliteMode, true);
			World.Run(1.1f);
		}
		// The 4 preset default-mode kills are not added because elite mode was played, so 10 + 5
		// gives 15; the elite best read through a new PlayerR stays 10.
		Assert.Equal(15, player.killCount);
		Assert.Equal(10, new PlayerR().EKills);
	}
}
