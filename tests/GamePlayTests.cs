// The game start (GamePlayR in a "map" scene: StartGame, SetPlayerPosition), on every map that can be chosen.
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Loads a game scene with LoadGame(1, 2) and checks where StartGame places the player, camera, map
/// and gangsters, and what it sets for guns, blood and ArmR.lSize. A second start shows these
/// values changing with ydcount, worn armor and gloves, player level and zombie mode. The last test
/// loads maps 2 to 5 in turn and plays each one briefly.
/// </summary>
public class GamePlayTests : GameSceneTest
{
	public GamePlayTests() { LoadGame(1, 2); }

	/// <summary>
	/// Main, sub and current gun indexes, in that order.
	/// </summary>
	int[] Guns() { return new[] { player.curSelectedMainGun, player.curSelectedSubGun, player.curSelectedGun }; }

	[Fact]
	public void PlayInTheStoreStartsTheLevelAtItsPlaces()
	{
		Transform pos = GameObject.FindGameObjectWithTag("PlayerPosition").transform.FindChild("Map1").FindChild("PlayerPos1");
		Assert.Equal(pos.position, GameObject.FindGameObjectWithTag("Player").transform.position);
		Assert.Equal(pos.rotation, GameObject.FindGameObjectWithTag("FPSCamera").transform.rotation);
		Assert.Equal("Map1", Assert.Single(GameObject.FindGameObjectsWithTag("MAP")).name);
		Assert.Equal(GameScene.FreePoints, Gangsters().Length);
		Assert.All(Gangsters(), g => Assert.Equal(110, g.transform.position.x));
		Assert.True(PlayUI.playUIScript.playUI.activeSelf);
		Assert.Same(GamePlayR.gameRes.skybox1, RenderSettings.skybox);
		Assert.Equal(100, player.blood);
		Assert.Equal(20, ArmR.lSize);
		Assert.Equal(new[] { 1, 7, 7 }, Guns());
	}

	[Fact]
	public void StartGameFollowsTheRunCountArmorGlovesAndMode()
	{
		GameR.gameManager.ydcount = 1;
		GameR.propManager.getCurSelectedArmor().setCount(1, false);
		GameR.propManager.getCurSelectedGloves().setCount(1, false);
		GameR.gameManager.StartGame();
		World.Frame();
		Assert.Equal(new[] { 1, 0, 0 }, Guns());
		Assert.Equal(150, player.blood);
		Assert.Equal(40, ArmR.lSize);
		Assert.Equal(GameScene.FreePoints, Gangsters().Length);
		Assert.Single(GameObject.FindGameObjectsWithTag("MAP"));

		GameR.gameManager.ydcount = 2;
		player.curSelectedGun = 3;
		player.level = 2;
		GameR.modeManager.setCurMode(GameMode.ZombieMode);
		GameR.gameManager.StartGame();
		World.Frame();
		Assert.Equal(new[] { 1, 0, 1 }, Guns());
		// At player level 2, blood rises 21 above 150; zombie mode spawns seven zombies and no
		// gangsters, and needKill is shown with 7.
		Assert.Equal(150 + 21, player.blood);
		Assert.Equal(GameStringR.needKill.Replace("$", "7"), Message);
		Assert.Equal(7, GameObject.FindGameObjectsWithTag("Zombie").Length);
		Assert.Empty(Gangsters());
	}

	[Fact]
	public void EveryMapCanBePlayed()
	{
		for (int m = 2; m <= 5; m++)
		{
			GameR.mapManager.SetCurMapIndex(m);
			Application.LoadLevel(m);
			NextScene("map" + m);
			Shoot(Gangsters()[0], false);
			World.Run(3);
			// Map m puts the player at x = 100 m + 10, so 310 on map 3.
			Assert.Equal(100 * m + 10, GameObject.FindGameObjectWithTag("Player").transform.position.x);
			Assert.Equal(GameScene.FreePoints, Gangsters().Length);
		}
	}
}
