// The gangsters of sniper mode (GangsterManagerS, GangsterS): waves, states, shots both ways, kills, the win.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Exercises sniper-mode gangsters in a loaded game scene through the Shoot helper, World.Run and
/// single frames. It reads each gangster's gState, the static counters on GangsterManagerS, the QDT
/// HUD widgets, player coins and the OverUI result. The tests cover walking while idle, one
/// gangster fighting and others hiding once one is shot, body and head damage, the coin reward per
/// kill, a new wave after a wave is cleared, and the win screen after the last kill. Reflection
/// reads the private bulletsPerClip field.
/// </summary>
public class EnemyTests : GameSceneTest
{
	public EnemyTests() { LoadGame(); }

	[Fact]
	public void TheyWalkThenShotAtTheyFightAndShootThePlayer()
	{
		Vector3[] start = Gangsters().Select(g => g.transform.position).ToArray();
		World.Run(5);
		// IndexOf runs on a fresh Gangsters() array, so this relies on it returning the gangsters
		// in the same order as when start was captured.
		Assert.Contains(Gangsters(), g => Vector3.Distance(g.transform.position, start[System.Array.IndexOf(Gangsters(), g)]) > 1);
		Assert.All(Gangsters(), g => Assert.Equal(GangsterStateS.Idle, g.gState));

		Shoot(Gangsters()[0], false);
		Actor playerHit = GameObject.FindGameObjectWithTag("Player").GetComponent<Actor>();
		Assert.True(World.RunUntil(() => playerHit.got.Contains("hurt")));
		Assert.Contains(Gangsters(), g => g.GetComponent<AudioSource>().isPlaying && g.GetComponent<AudioSource>().clip.name.EndsWith("hoot"));
		Assert.Single(Gangsters(), g => g.gState == GangsterStateS.Fighting); // GangsterS.fightingGCount
		// Besides the single fighter, exactly two gangsters are hiding.
		Assert.Equal(2, Gangsters().Count(g => g.gState == GangsterStateS.Hide));
		Assert.Contains(Gangsters(), g => g.GetComponent<Actor>().got.Any(a => a.Contains("shoot")));
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(Move)));
	}

	[Fact]
	public void ShotsHurtPayAndKillWavesFollowTheLastKillWins()
	{
		int coins = player.coins;
		GangsterS g = Gangsters()[0];
		Shoot(g, false);
		// A body shot leaves 0.6 of the bar, so it took 0.4; the two head shots that follow finish
		// the gangster.
		Assert.Equal(0.6f, QDT.qdt.enemyBlood.value, 3);
		Shoot(g, true);
		Shoot(g, true);
		Assert.Equal(GangsterStateS.Die, g.gState);
		Assert.Equal(1, GangsterManagerS.gCountKilled_DefaultMode);
		Assert.Equal(1, GangsterManagerS.headshots);
		Assert.True(Shown(QDT.qdt.headShot));
		Assert.False(Shown(QDT.qdt.enemyBlood));
		// The head-shot kill pays 8 coins, and the HUD coins label shows the same amount.
		Assert.Equal(coins + 8, player.coins);
		Assert.Equal("+8 Coins", QDT.qdt.coinsLabel.text);

		foreach (GangsterS o in Gangsters()) { Shoot(o, true); Shoot(o, false); }
		Assert.Equal(2, Gangsters().Length);
		World.Frame();
		foreach (GangsterS o in Gangsters()) { Shoot(o, false); Shoot(o, false); Shoot(o, false); }
		World.Frame();
		Assert.Equal(GameState.QGAMEOVER, GameR.gameState);
		World.Run(1.1f);
		OverUI over = OverUI.overUIScript;
		Assert.True(over.qOver.activeSelf);
		Assert.Equal("YOU WIN!", over.result.text);
		Assert.Equal("5", over.kills.text);
		Assert.Equal("1", over.headShots.text);
		// Five kills at 8 coins for three and 6 coins for two give a reward of 24 + 12 = 36.
		Assert.Equal("" + (8 * 3 + 6 * 2), over.reward.text);
		Assert.Equal("L1", over.level.text);
		// Winning level 1 in sniper mode unlocks level 2 for map slot 0.
		Assert.Equal(2, GameR.modeManager.getSniperModeLevel(0));
	}

	[Fact]
	public void DamageByDefenseAndHeadCoinsFallWithHits()
	{
		GangsterManagerS.curSelectLevel = 8;
		GameR.gameManager.StartGame();
		World.Frame();
		Assert.Equal(12, GangsterManagerS.gCountOneLevel_DefaultMode);
		player.curSelectedGun = 0;
		GangsterS g = Gangsters()[0];
		Shoot(g, false);
		float body = 1 - QDT.qdt.enemyBlood.value;
		// Body damage must lie between 0.18 and 0.33 of the bar, which is 0.3 times 0.6 to 1.1,
		// leaving room for scaling at level 8; a head shot then does three times the body damage.
		Assert.InRange(body / 0.3f, 0.6f, 1.1f);
		Shoot(g, true);
		Assert.Equal(3 * body, 1 - QDT.qdt.enemyBlood.value, 3);

		GangsterManagerS.curSelectLevel = 1;
		GameR.gameManager.StartGame();
		World.Frame();
		int coins = player.coins;
		player.curSelectedGun = 1;
		Shoot(Gangsters()[0], true);
		// With gun 1 a head-shot kill pays 10 coins; with gun 0 at attack power 10, ten body shots
		// bring the second kill only 1 coin, and headshots stays at 1.
		Assert.Equal(coins + 10, player.coins);
		player.curSelectedGun = 0;
		GameR.weaponManager.GetWeapon(0).attackPower = 10;
		for (int i = 0; i < 10; i++) Shoot(Gangsters()[0], false);
		Assert.Equal(coins + 11, player.coins);
		Assert.Equal(2, GangsterManagerS.gCountKilled_DefaultMode);
		Assert.Equal(1, GangsterManagerS.headshots);
	}

	[Fact]
	public void AShotgunReloadsItsOwnClipAndAWalkingSearchWalks()
	{
		GangsterS g = Gangsters().First(o => o.shotGunObj.activeSelf);
		g.gState = GangsterStateS.Reload;
		g.SendMessage("ReloadComplete"); // the reload animation's end
		// ReloadComplete refills the shotgun clip to 12.
		Assert.Equal(12f, typeof(GangsterS).GetField("bulletsPerClip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g));

		g.gState = GangsterStateS.FindingPlayer;
		g.gFindingPlayer = FINDINGPLAYER.Hide_Stand_Walk_ShotGun;
		World.Frame();
		// A shotgun gangster in the walking variant of finding the player moves at speed 1.8.
		Assert.Equal(1.8f, g.GetComponent<NavMeshAgent>().speed);
	}
}
