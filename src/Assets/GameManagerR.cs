/*
 * Holds the round flags (game over, win) and sets up each round. StartGame equips fixed guns while
 * ydcount is 0 or 1 and destroys tagged objects left from a previous round. It then rebuilds the
 * map and mode roles through the static managers on GameR, and sets the player's blood,
 * ArmR.lSize, the play UI and the skybox. ydcount is read from PreviewLabs.PlayerPrefs when the
 * object is built and is written back by AddYDCount.
 */
using UnityEngine;

public class GameManagerR {
	public bool bGameOver;
	public bool bWin;

	public GameObject gui;

	public const string YDSTR = "YDSTR";
	/// <summary>
	/// Counter kept in PlayerPrefs under the key YDSTR.
	/// </summary>
	public int ydcount;

	public static int rewardCoins;

	public static string codePart = "QG";

	public GameManagerR(){
		ydcount = PreviewLabs.PlayerPrefs.GetInt(YDSTR, 0);
	}
	
	/// <summary>
	/// Increments the in-memory value on every call but stores it only while it is below 8. For
	/// example, going from 7 to 8 returns before saving, so the stored value stays at 7 and the
	/// next launch reads 7.
	/// </summary>
	public void AddYDCount(){
		ydcount++;
		if (ydcount >= 8){
			return ;
		}
		PreviewLabs.PlayerPrefs.SetInt(YDSTR, ydcount);
		PreviewLabs.PlayerPrefs.Flush();
	}

	public void StartGame(){
		// Reads GameR.gameManager rather than this, so it assumes this instance is the one held in
		// that static.
		if (GameR.gameManager.ydcount == 0){
			GameR.weaponManager.EquipeGun((int)GUNS.AWP);

			GameR.weaponManager.EquipeGun((int)GUNS.deagle);
		}else if (GameR.gameManager.ydcount == 1){
			GameR.weaponManager.EquipeGun((int)GUNS.AWP);

			GameR.weaponManager.EquipeGun((int)GUNS.M16);
		}

		// rewardCoins is static and starts again from 0 each round.
		rewardCoins = 0;

		ClearAll();
		
		ClearEffect ();
		ClearMap ();

		GameR.mapManager.CreateMap();
		GameR.modeManager.CreateModeRoles();
		
		GameR.weaponManager.EquipeCurSelectedGun();
		
		Debug.Log("GameR.weaponManager.getCurSelectedGun:"+GameR.weaponManager.getCurSelectedGun());
		PlayerR player = PlayerRManager.GetPlayer();


		// Armor power is added to the base of 100; armor with power 30 gives 130 blood.
		if(GameR.propManager.getCurSelectedArmorCount()>0){
			player.setBlood(100+GameR.propManager.getCurSelectedArmor().getPower());
		}else{
			player.setBlood(100);
		}
		
		
		int count = GameR.propManager.getCurSelectedGlovesCount();
		if(count>0){
			
			PropR pr = GameR.propManager.getCurSelectedGloves();
			
			// Gloves power is scaled by AdjustGui.xScale. Without gloves, a base of 20 is scaled
			// instead.
			ArmR.lSize=pr.power*AdjustGui.xScale;
		}else{
			ArmR.lSize=20*AdjustGui.xScale;
		}

		// In ZombieMode the defence bonus stacks on top of the armor-adjusted blood. The "$" in
		// needKill is filled from the boss, non-boss and medium-boss counts for the selected
		// level.
		if(GameR.modeManager.curMode == GameMode.ZombieMode){
			player.setBlood(player.blood+
			                NumericalZombieModeManager.getPlayerDefense(player.level,
			                                                            ZombieQModeManager.curSelectLevel));

			ShowMessage.msg.showMsg(GameStringR.needKill.Replace("$",NumericalZombieModeManager.getEnemyCountBoss(ZombieQModeManager.curSelectLevel)+NumericalZombieModeManager.getEnemyCountUnBoss(ZombieQModeManager.curSelectLevel)+NumericalZombieModeManager.getEnemyCountMediumBoss(ZombieQModeManager.curSelectLevel)+""));
		}


		
		Debug.Log("player blood:"+player.blood);
		
		bGameOver=false;

		PlayUI.playUIScript.ShowPlay(true);
		
		
		Debug.Log("player.curSelectedGun"+player.curSelectedGun);
		Debug.Log("player.curSelectedMainGun"+player.curSelectedMainGun);
		Debug.Log("player.curSelectedSubGun"+player.curSelectedSubGun);


		RenderSettings.skybox = GamePlayR.gameRes.skybox1;

	}
	
	public void ClearEffect(){
		GameObject[] gos = GameObject.FindGameObjectsWithTag("EF");
		
		foreach (GameObject go in gos) {
			Object.Destroy(go.gameObject);
        }

		gos = GameObject.FindGameObjectsWithTag("Egg");
		
		foreach (GameObject go in gos) {
			Object.Destroy(go.gameObject);
        }
	}

	public void ClearMap(){
		GameObject[] gos = GameObject.FindGameObjectsWithTag("MAP");
		
		foreach (GameObject go in gos) {
			Object.Destroy(go.gameObject);
        }
	}

	public void ClearAll(){
		GameObject[] goDeaths = GameObject.FindGameObjectsWithTag("GangstersDeath");
		foreach (GameObject gangsterDeath in goDeaths) {
			Object.Destroy(gangsterDeath.gameObject);
		}
		
		GameObject[] gangsters = GameObject.FindGameObjectsWithTag("Gangsters");
		foreach (GameObject gangster in gangsters) {
			Object.Destroy(gangster.gameObject);
		}
		
		gangsters = GameObject.FindGameObjectsWithTag("Medical");
		foreach (GameObject gangster in gangsters) {
			Object.Destroy(gangster.gameObject);
		}
		
		
		GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
		foreach (GameObject zombie in zombies) {
			Object.Destroy(zombie);
		}
		
		zombies = GameObject.FindGameObjectsWithTag("ZombieDeath");
		foreach (GameObject zombie in zombies) {
			Object.Destroy(zombie);
		}
	}


	public void SetPlayerPosition(){
		// Finds child "Map<n>" under the PlayerPosition object, then "PlayerPos<k>" where k =
		// (curSelectLevel-1) mod the playerPosCount of the map at index n-1. For example, level 5
		// with 3 positions gives PlayerPos1. A missing tag or child throws NullReferenceException.
		GameObject playerPos = GameObject.FindGameObjectWithTag("PlayerPosition").transform.FindChild("Map"+GameR.mapManager.GetCurMapIndex()).
			transform.FindChild("PlayerPos"+(GangsterManagerS.curSelectLevel-1)%GameR.mapManager.GetMapByIndex(GameR.mapManager.GetCurMapIndex()-1).playerPosCount).gameObject;
		
		Transform ct = GameObject.FindGameObjectWithTag("FPSCamera").transform;
		Transform pt = GameObject.FindGameObjectWithTag("Player").transform;
		
		// The player body takes the spawn position, but only the camera takes the spawn rotation.
		pt.position = playerPos.transform.position;
		ct.rotation = playerPos.transform.rotation;
	}
	
	public void SetbGameOver(bool bOver){
		bGameOver = bOver;
	}
	
	public void SetbWin(bool bWin){
		this.bWin = bWin;
	}

}
